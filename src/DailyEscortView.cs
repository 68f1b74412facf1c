/*
 * Fills this tab from EscortManager for the escort kind setInfo gets, and sends the player off to
 * it. The go button is wired once in Awake; its click reads the kind setInfo stored, which is
 * false (the information escort) until setInfo first runs.
 */
using Config;
using UnityEngine;

/// <summary>
/// The daily escort tab of the exciting-activities panel, for the common or the information
/// escort: level needed, runs used of today's runs and the escort's NPC; the go button has
/// EscortManager guide the player to it (GuildToTarget).
/// </summary>
public class DailyEscortView : UIViewBase
{
    public UIButton btnGo;
    public UILabel needLv;
    public UILabel leftTimes;
    public UILabel desc;

    private bool mIsCommon;

    void Awake()
    {
        if (btnGo != null)
        {
            Pool.GetComponent<UIEventListener>(btnGo).onClick = OnClickGo;
        }
    }

    public void setInfo(bool isCommon)
    {
        mIsCommon = isCommon;
        EscortManager manager = ManagerTemplate<EscortManager>.instance;
        int type = isCommon ? (int)DailyEscortType.common : (int)DailyEscortType.information;
        int minLv = isCommon ? manager.MinLvCanDailyEscort_common : manager.MinLvCanDailyEscort_infomation;
        if (needLv != null)
        {
            // The level takes one colour string when the player has reached it and the other when
            // not.
            needLv.text = (PlayerManager.me.lv >= minLv ? ColorConst.colorString05 : ColorConst.colorStringA) + minLv + "级";
        }
        CfgDailyEscort cfg = manager.GetOneCfgByType(type);
        NetProtocol.DailyEscortInfo info = isCommon ? manager.OpendDailyEscort_common : manager.OpendDailyEscort_info;
        if (leftTimes != null)
        {
            // Runs used over runs allowed: used 1, config 3 and VIP extra 2 give "1/5"; no open
            // escort counts as 0 used.
            leftTimes.text = cfg == null ? string.Empty
                : (info != null ? info.times : 0) + "/" + (cfg.times + manager.GetVipExtraTimes(cfg.type));
        }
        if (desc != null)
        {
            desc.text = cfg == null ? string.Empty : cfg.getDialogue;
        }
        if (btnGo != null)
        {
            // Go is disabled without a config row or when the manager reports no runs left.
            btnGo.isEnabled = cfg != null && (isCommon ? manager.IsDailyEscortCommonTimesEnough : manager.IsDailyEscortInfoTimesEnough);
        }
    }

    private void OnClickGo(GameObject go)
    {
        ManagerTemplate<EscortManager>.instance.GuildToTarget(mIsCommon ? (int)GuildedType.daily_escort_common : (int)GuildedType.daily_escort_info);
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/ExcitingAct/ExcitingActPanel", true);
    }
}
