using Config;
using UnityEngine;

/// <summary>
/// One cargo of the daily escort panel: its name in its quality colour and the rewards it gives.
/// </summary>
public class DailyEscortAwardItem : MonoBehaviour
{
    public UILabel nName;
    public UILabel nReward;

    public void SetInfo(CfgSingleEscort cfg)
    {
        if (cfg == null)
        {
            return;
        }
        if (nName != null)
        {
            nName.text = cfg.carName + " " + ManagerTemplate<ItemManager>.instance.GetColorDesc(cfg.color);
        }
        if (nReward != null)
        {
            string text = string.Empty;
            if (cfg.reward != null)
            {
                foreach (TypeNumIsbind reward in cfg.reward)
                {
                    Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(reward.type);
                    text += (goods != null ? goods.goodsName : reward.type.ToString()) + "x" + reward.num + " ";
                }
            }
            nReward.text = text;
        }
    }
}
