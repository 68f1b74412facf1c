/*
 * Shows one attribute line of a refresh result. It takes the attribute at the given index from the
 * current attributes and finds the change for that attribute among the last attributes. It then
 * fills the label for the current value, the configured maximum, and an up or down arrow with the
 * signed change.
 */
using NetProtocol;
using UnityEngine;

public class RareWeaponRefreshPropertyItem : MonoBehaviour
{
    public UILabel PropertyNum;
    public UILabel nCurrentLabel;
    public UISprite nArrowSp;
    public UILabel nRefreshLabel;
    public UILabel nMaxLabel;

    public void SetInfo(NetProtocol.GodWeaponPracInfo Resp,int  index, Config.RefreshGodWeaponDataCfg cfg,bool isNoZero)
    {
        NetProtocol.PlayerChangeInt64 cur = new PlayerChangeInt64();
        // Reads the entry at index in cur_attrs; when no last_attrs entry matches, last keeps its
        // default data.
        cur = Resp.cur_attrs[index];
        NetProtocol.PlayerChangeInt64 last = new PlayerChangeInt64();
        // If several last_attrs entries share the attribute index, the last one wins.
        foreach (var item in Resp.last_attrs)
        {
            if (item.index == Resp.cur_attrs[index].index)
            {
                last.index = Resp.cur_attrs[index].index;
                last.data = item.data;
            }
        }


        // The attribute index is cast to the player property enum, and its name is the key both
        // for the config limit and for the localized label.
        string nNamestr = ((PlayerProperty.IntPropertyUpdateType)cur.index).ToString();
        int max = GetValueProperty(cfg, nNamestr);
        nMaxLabel.text = max.ToString();
        nCurrentLabel.text = PrireLin.Managers.OTManager.instance.GetOT("property_" + nNamestr);
        PropertyNum.text = cur.data.ToString();
        // isNoZero only controls whether the change label is visible; its text is still set below.
        nRefreshLabel.gameObject.SetActive(isNoZero);
        // The change shows its sign: for example, 12 gives "+12" with the up sprite, and -7 gives
        // "-7" with the down sprite. Zero hides the arrow and shows "0".
        if (last.data > 0)
        {
            nArrowSp.gameObject.SetActive(true);
            nArrowSp.spriteName = "JS_BJ_04";
            nRefreshLabel.text = "[44fd6c]+" + last.data + "[-]";
        }
        else if (last.data < 0)
        {
            nArrowSp.gameObject.SetActive(true);
            nArrowSp.spriteName = "JS_BJ_05";
            nRefreshLabel.text = "[ff4848]-"+Mathf.Abs(last.data)+"[-]";
        }
        else
        {
            nArrowSp.gameObject.SetActive(false);
            nRefreshLabel.text = "0";
        }
    }

    /// <summary>
    /// Returns the first limit value whose propertyType matches the name, or 0 when there is no
    /// config or no entry matches.
    /// </summary>
    int GetValueProperty(Config.RefreshGodWeaponDataCfg cfg,string propertyStr)
    {
        if (cfg != null)
        {
            for (int i = 0; i < cfg.limit.Count; i++)
            {
                if (cfg.limit[i].propertyType == propertyStr)
                {
                    return cfg.limit[i].propertyValue;
                }
            }
        }
        return 0;
    }
}
