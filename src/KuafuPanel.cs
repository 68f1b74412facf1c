using Config;
using UnityEngine;

/// <summary>
/// The cross-server battle tab of the exciting-activities panel: open times, description and
/// level of the daily activity, and a go button that opens the cross-server battle panel while
/// the battle is open (CrossServiceBattleManager calls CheckIsOpen when its state changes).
/// </summary>
public class KuafuPanel : UIViewBase
{
    private static KuafuPanel _instance;

    public UIButton btnGo;
    public UILabel needLv;
    public UILabel activeTime;
    public UILabel desc;

    private int mOpenLv;

    /// <summary>The tab while it exists, else null.</summary>
    public static KuafuPanel Instance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
        if (btnGo != null)
        {
            Pool.GetComponent<UIEventListener>(btnGo).onClick = OnClickGo;
        }
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void setInfo(int dailyActivityType, int moduleType)
    {
        CfgDailyActivity cfg = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(dailyActivityType);
        mOpenLv = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(moduleType);
        if (needLv != null)
        {
            needLv.text = (PlayerManager.me.lv >= mOpenLv ? ColorConst.colorString05 : ColorConst.colorStringA) + mOpenLv + "级";
        }
        if (cfg != null)
        {
            if (desc != null)
            {
                desc.text = cfg.frontDesc;
            }
            if (activeTime != null)
            {
                activeTime.text = string.Empty;
                for (int i = 0; i < cfg.time.Count; i++)
                {
                    // Config times are HHMM.
                    int start = cfg.time[i].openTime / 100 * 60 + cfg.time[i].openTime % 100;
                    int end = cfg.time[i].closeTime / 100 * 60 + cfg.time[i].closeTime % 100;
                    activeTime.text += ColorConst.colorString05 + "每日  " + TimeTool.GetTimeStr(start) + "-" + TimeTool.GetTimeStr(end) + "\n";
                }
            }
        }
        CheckIsOpen();
    }

    /// <summary>Enables the go button while the cross-server battle is open for the player.</summary>
    public void CheckIsOpen()
    {
        if (btnGo != null)
        {
            btnGo.isEnabled = ManagerTemplate<CrossServiceBattleManager>.instance.IsOpenCrossBattle();
        }
    }

    private void OnClickGo(GameObject go)
    {
        if (PlayerManager.me.lv < mOpenLv)
        {
            TipsManager.ShowTip("角色等级不足");
            return;
        }
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/CrossServiceBattle");
    }
}
