/*
 * Fills one property row with the current value and, below max level, how much the next level
 * adds.
 */
using UnityEngine;
using Config;

public class RareWearItem : MonoBehaviour {

    public UILabel curWearProperty;
    public UILabel nextWearProperty;
    public UILabel propertyName;
    public UILabel arrowLabel;

    public void SetInfo(Config.StrNum _strNum, NetProtocol.GodArmorInfo _resp)
    {
        Config.StrNum stan = _strNum;
        Config.StrNum stan2 = new Config.StrNum();
        // The next level's config supplies the value to compare. If it is missing or lacks this
        // property, stan2 keeps its newly constructed values. With several matches the last one
        // wins. Example: current 120, next 150 shows 30.
        if (_resp.lv < _resp.max_lv)
        {            
            Config.GodEquipData tempcfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(_resp.id, (_resp.lv + 1));
            if (tempcfg != null)
            {
                for (int i = 0; i < tempcfg.clientProperties.Count; i++)
                {
                    if (tempcfg.clientProperties[i].str == stan.str)
                    {
                        stan2 = tempcfg.clientProperties[i];
                    }
                }
            }

            propertyName.text = stan.str.ToString();
            curWearProperty.text = stan.num.ToString();
            nextWearProperty.text = (stan2.num - stan.num).ToString();
            arrowLabel.gameObject.SetActive(true);
        }
        else
        {
            propertyName.text = stan.str.ToString();
            curWearProperty.text = stan.num.ToString();
            nextWearProperty.text = string.Empty;
            arrowLabel.gameObject.SetActive(false);
        }
    }
}
