/*
 * Shows the player's VIP level, progress toward the next level and the reward attached to VIP
 * config 99. Init fills the reward icon from the career-matching reward, hooks the claim button
 * and calls UpdateInfo. UpdateInfo reads PlayerManager.me for level and experience. At or above
 * the maximum level, the progress table is replaced by a message; level 98 shows a trial label and
 * a once-per-second expiry countdown run by a coroutine. The claim button forwards to
 * VipView.GetAward(99) and is hidden once that award's state is finished.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using System.Collections;




/// <summary>
///  VipBar的ccs资源上绑定的代码类
///  cloneItemIcon对应VipBar中的reward_sprite
/// </summary>
public class VipBar : UIViewBase
{
    public ClonePrefab cloneItemIcon;
    public GameObject tippos;
    public UILabel vipRecharge;
    public UIButton v10GetAward;
    public UILabel v10Label;
    public UITable table;
    public UILabel vipNumber;
    public UILabel vipV10GoosName;
    public UIProgressBar scroolBar;

    public UILabel v10Tips;
    public UILabel curVipTxt;
    public UILabel hasTopTxt;
    public UILabel scrollValue;
    /// <summary>
    /// Seconds left on the trial. ShowVipVar computes it and LoopTime decrements it once per
    /// second.
    /// </summary>
    long validTime;


    /// <summary>
    /// Fetched from the ClonePrefab on every access rather than cached.
    /// </summary>
    private CommonItemSlot itemIcon { get { return cloneItemIcon.GetObject<CommonItemSlot>(); } }

    public void Init()
    {
        Config.VipData cfg = ManagerTemplate<VipManager>.instance.GetData(99);
        if (cfg != null)
        {
            // Only the first reward item of the career-matching entry is shown. Without one, the
            // icon and its name label are hidden.
            Config.VipReward gift = cfg.reward.Find(e => e.career == PlayerManager.me.career);
            if (gift != null && gift.reward.Count > 0)
            {

                CommonItem common = new CommonItem(gift.reward[0].gid);
                common.itemNameLabel = vipV10GoosName;
                common.showTipsPlace = tippos;
                common.hasBorder = true;
                itemIcon.UpdateCommonItemSlot(common, CommonItemSlot.ShowLevelType.strength);

                vipV10GoosName.gameObject.SetActive(true);
                itemIcon.gameObject.SetActive(true);

            }
            else
            {
                vipV10GoosName.gameObject.SetActive(false);
                itemIcon.gameObject.SetActive(false);

            }
        }
        Pool.GetComponent<UIEventListener>(v10GetAward).onClick = OnV10GetAward;
        UpdateInfo();
        gameObject.SetActive(true);
    }

    public void UpdateInfo()
    {
        int vipLv = PlayerManager.me.vip;
        // The target is one level above the current one, capped at VIP_MAX_LV; level 98 uses level
        // 1's config instead. For example, level 3 reads level 4's needExp.
        var nextVipCfg = ManagerTemplate<VipManager>.instance.GetData(PlayerManager.me.vip != 98 ? Mathf.Min(VipManager.VIP_MAX_LV, vipLv + 1) : 1);
        int maxExp = nextVipCfg.needExp;

        if (null != curVipTxt)
        {
            curVipTxt.text = "V" + vipLv;
        }

        if (null != scrollValue)
        {
            scrollValue.text = PlayerManager.me.vip_exp.ToString() + "/" + maxExp;
        }
        if (null != scroolBar)
        {
            // Casting to float avoids integer division, e.g. 300 of 1000 gives 0.3 instead of 0.
            scroolBar.value = ((float)PlayerManager.me.vip_exp) / maxExp;
        }
        int needExp;

        if (vipLv >= VipManager.VIP_MAX_LV)
        {
            table.gameObject.SetActive(false);
            hasTopTxt.gameObject.SetActive(true);
            
            if (vipLv == 98)
            {
                curVipTxt.text = "体验";
                ShowVipVar();//体验vip显示过期
            }
            else
            {
                hasTopTxt.text = "到达最高级";
            }
            v10GetAward.isEnabled = true;
            v10Label.text = "可领取";
            scrollValue.text = PlayerManager.me.vip_exp + "/" + maxExp;
            
        }
        else
        {
            table.gameObject.SetActive(true);
            hasTopTxt.gameObject.SetActive(false);
            // For example, maxExp 1000 and vip_exp 300 show 700 still needed for the next level.
            needExp = (maxExp - PlayerManager.me.vip_exp);
            vipNumber.gameObject.SetActive(true);
            vipRecharge.text = needExp.ToString();
            vipNumber.text = "VIP" + (vipLv + 1).ToString();
            v10GetAward.isEnabled = false;
            table.Reposition();
        }
        VipRewardInfo v = ManagerTemplate<VipManager>.instance.GetAwardData(99);
        if (v == null)
        {
            return;
        }
        v10Tips.text = string.Empty;

        // A finished award hides the claim button and shows the claimed text in its place.
        if (v.state == (byte)VipRewardInfo.STATUS.FINISH)
        {
            v10GetAward.gameObject.SetActive(false);
            v10Tips.text = "已领取";

        }
        

    }

    private void ShowVipVar()
    {
        // Stops any earlier countdown first, so repeated UpdateInfo calls never run two LoopTime
        // coroutines at once.
        StopAllCoroutines();
        if (PlayerManager.me.vip == 98)
        {
            BuffData data = ManagerTemplate<VipManager>.instance.GetVipExperienceBuff();//拿到体验等级的buff信息
            if (data == null)
            {
                return;
            }
            // The buff's second key value is divided by 1000 to match CurServerTimeSec. For
            // example, 5000000 gives 5000, and at server time 4400 that leaves 600 seconds.
            long over = data.info.key_value[1].value / 1000;
            long current = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            validTime = over - current;
            hasTopTxt.text = "VIP体验将于" + ManagerTemplate<TimeManager>.instance.GetTimeFormat(validTime) + "后过期";
            StartCoroutine("LoopTime");
        }
        else
        {
            //普通玩家,vip0-10
            return;
        }
        
    }

    /// <summary>
    /// Runs until StopAllCoroutines or deactivation. Each pass writes the label before counting
    /// down and then waits one second.
    /// </summary>
    private IEnumerator LoopTime() //没有Update的脚本中运行循环
    {
        while (true)
        {
            hasTopTxt.text = "VIP体验将于" + ManagerTemplate<TimeManager>.instance.GetTimeFormat(validTime) + "后过期";
            validTime--;
            yield return new WaitForSeconds(1f);
        }

    }

    void OnV10GetAward(GameObject go)
    {
        VipView.GetAward(99);
    }
}
