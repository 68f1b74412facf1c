using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// A sign-in streak reward box (RewardPanel.LinQuJiangPing): shows the reward of its template and,
/// once the streak reaches dayCount (type 1), claims it with PlayerSignAwardReq.
/// </summary>
public class JiangLiBT : MonoBehaviour
{
    /// <summary>Signed days this box needs (set on the prefab, 3/7/12/18/25).</summary>
    public int dayCount;
    public UILabel nDec;
    public GameObject nCanGetObj;
    public GameObject nGotObj;

    private int mType;

    public void setInfo(Config.SignTemplate template)
    {
        if (nDec == null || template == null)
        {
            return;
        }
        string text = string.Empty;
        if (template.item != null)
        {
            foreach (var item in template.item)
            {
                Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(item.type);
                text += (cfg != null ? cfg.goodsName : item.type.ToString()) + "x" + item.num + "\n";
            }
        }
        nDec.text = text;
    }

    /// <summary>0 the streak is not reached yet, 1 it is.</summary>
    public void setBtType(int type)
    {
        mType = type;
        bool got = ManagerTemplate<RewardManager>.instance.isLinQuJianPin(dayCount);
        if (nCanGetObj != null)
        {
            nCanGetObj.SetActive(type == 1 && !got);
        }
        if (nGotObj != null)
        {
            nGotObj.SetActive(got);
        }
    }

    void OnClick()
    {
        if (mType != 1 || ManagerTemplate<RewardManager>.instance.isLinQuJianPin(dayCount))
        {
            return;
        }
        NetProtocol.PlayerSignAwardReq req = new NetProtocol.PlayerSignAwardReq();
        req.day_count = (byte)dayCount;
        Facade.Instance.SendNotification(RewardCommand.NAME, req, RewardNotes.REWARD_LINJIANG);
    }
}
