/*
 * Loads the medal upgrade table on init and caches its ids as longs. It then uses those ids to
 * collect matching medal items from the item manager, both carried and equipped. GetValidMedal
 * picks one item from such a list.
 */
using System.Collections.Generic;
using Config;

public class MedalManager : ManagerTemplate<MedalManager>
{
    MedalUpgradeTbl tpl;

    static List<long> medalIDList = new List<long>();

    public MedalManager() { }

    protected override void OnInit()
    {
        tpl = ConfigDataManage.getInstance().MedalUpgradeTbl;
        // medalIDList is static, so each init replaces the one shared list that GetMedals reads.
        medalIDList = tpl.data.ConvertAll(e => (long)e.id);
    }

    public CfgMedalUpgrade GetData(long id)
    {
        return tpl.data.Find(e => e.id == id);
    }

    public List<InvGameItem> GetMedals()
    {
        // Carried matches come first, then equipped matches are appended after them.
        List<InvGameItem> list = ManagerTemplate<ItemManager>.instance.SpecifyItem(medalIDList);
        list.AddRange(ManagerTemplate<ItemManager>.instance.SpecifyItemInEquip(medalIDList));
        return list;
    }

    public InvGameItem GetValidMedal(List<InvGameItem> items)
    {
        if (items == null || items.Count == 0)
        {
            return null;
        }
        // The first item counts as valid; no other check is made on it.
        return items[0];
    }
}
