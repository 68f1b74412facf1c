using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// One equipment part of the part-strengthen view: its name and strengthen level; a click chooses
/// the part (EQUIP_PART_STRENGTH_CHOOSE with the worn item, its StrenInfo and the location).
/// cachedColumn is the 1-based part location.
/// </summary>
public class NewStrengthItem : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtLevel;
    public int cachedColumn;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    public void SetInfo(string partName)
    {
        if (txtName != null) txtName.text = partName;
        SetLevel();
    }

    public void SetLevel()
    {
        StrenInfo info = ManagerTemplate<PlayerManager>.instance.GetStrenInfoByLoc((byte)cachedColumn);
        if (txtLevel != null) txtLevel.text = "+" + (info != null ? info.lv : 0);
    }

    private void OnClickItem(GameObject go)
    {
        // By the worn slot (the server's location), not InvGameItem.location, which the storages renumber as they list items.
        InvGameItem item = ManagerTemplate<ItemManager>.instance.getMyEquip(cachedColumn);
        StrenInfo info = ManagerTemplate<PlayerManager>.instance.GetStrenInfoByLoc((byte)cachedColumn);
        EventManager.instance.DispatchEvent(EventManager.instance, GameEvent.EQUIP_PART_STRENGTH_CHOOSE, new object[] { item, info, cachedColumn });
    }
}
