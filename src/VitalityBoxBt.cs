/*
 * One activity reward box. setInfo keeps the reward config for click tips and, one frame later,
 * colours the threshold number and picks the box sprite from the server status. Clicking shows a
 * tip for the first reward item, if there is one.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Managers;

public class VitalityBoxBt : MonoBehaviour
{
    public UIButton nSpr;
    public UILabel nNumUI;
    public GameObject tipsPos;
    Config.LivenessRewardData mld;

    private void OnClick()
    {
        if (mld.rewardGoods.Count > 0)
        {
            NewNormalTips tips = ManagerTemplate<UIManager>.instance.CreateTips();
            tips.ShowTips(mld.rewardGoods[0].goodsId); 
        }
    }

    public void setInfo(Config.LivenessRewardData ld, NetProtocol.PlayerLivenessRewardInfo sta)
    {
        mld = ld;
        StartCoroutine(ShowBoxOr(ld.liveness,sta));
    }

    IEnumerator ShowBoxOr(int num,NetProtocol.PlayerLivenessRewardInfo sta)
    {
        // Waits one frame before touching the widgets.
        yield return 0;
        if (sta != null)
        {
            string col = "[ff0000]";
            // Status 0 shows the threshold in red and any other status in green; only status 2
            // also switches to the opened sprite and adds the 已领取 suffix.
            if (sta.status != 0)
            {
                col = "[00ff00]";
            }
            nNumUI.text = col + num.ToString();
            nSpr.normalSprite = "QD_TB_8";
            if (sta.status == 2)
            {
                nSpr.normalSprite = "QD_TB_9";
                nNumUI.text += "(已领取)";
            }
        }
    }

}
