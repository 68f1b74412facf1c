/*
 * setInfo fills the row from config and the task's progress, and UpdateBt stores the reward info
 * and switches the three states; both record the config the go handler opens, and the get handler
 * also needs UpdateBt's info before a click sends a claim to RewardCommand.
 */
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// One row of the vitality reward list: the task's name and progress, and a button that goes to
/// the task (not done), claims its reward (done) or shows it claimed.
/// </summary>
public class NewVitalityBT : MonoBehaviour
{
    public UILabel nName;
    public UILabel nDec;
    public UILabel nVal;
    public UISprite nIcon;
    public UIButton nGoBt;
    public UIButton nGetBt;
    public GameObject nGotObj;

    private PlayerLivenessRewardInfo mInfo;
    private Config.LivenessData mCfg;

    void Start()
    {
        // Handlers are bound once, in Start; a button left unassigned just has no action.
        if (nGoBt != null)
        {
            Pool.GetComponent<UIEventListener>(nGoBt).onClick = OnClickGo;
        }
        if (nGetBt != null)
        {
            Pool.GetComponent<UIEventListener>(nGetBt).onClick = OnClickGet;
        }
    }

    /// <summary>Reward state: 0 not done, 1 done and claimable, 2 claimed.</summary>
    public void UpdateBt(PlayerLivenessRewardInfo info, Config.LivenessData cfg)
    {
        mInfo = info;
        mCfg = cfg;
        if (nGoBt != null)
        {
            // Go shows only at status 0, Get only at DONE, and the claimed mark at any status
            // above DONE.
            nGoBt.gameObject.SetActive(info.status == 0);
            // The go button stays visible but disabled while isOpenUI rejects the config's lv.
            nGoBt.isEnabled = ManagerTemplate<PlayerManager>.instance.isOpenUI(cfg.lv);
        }
        if (nGetBt != null)
        {
            nGetBt.gameObject.SetActive(info.status == (int)LivenessStatus.DONE);
        }
        if (nGotObj != null)
        {
            nGotObj.SetActive(info.status > (int)LivenessStatus.DONE);
        }
    }

    public void setInfo(Config.LivenessData cfg, PlayerLivenessTaskInfo taskInfo)
    {
        mCfg = cfg;
        if (nName != null)
        {
            nName.text = cfg.name;
        }
        if (nIcon != null)
        {
            nIcon.spriteName = cfg.iconName;
        }
        if (nVal != null && cfg.liveness != null)
        {
            // A liveness value of 20 shows as "+20".
            nVal.text = "+" + cfg.liveness.value;
        }
        if (nDec != null)
        {
            // With progress, desc "Kill" with src 3 and dest 10 gives "Kill(3/10)"; without it
            // only desc shows.
            nDec.text = taskInfo == null ? cfg.desc : cfg.desc + "(" + taskInfo.src + "/" + taskInfo.dest + ")";
        }
    }

    private void OnClickGo(GameObject go)
    {
        if (mCfg == null || mCfg.specialUi == null || string.IsNullOrEmpty(mCfg.specialUi.uiName))
        {
            return;
        }
        ManagerTemplate<UIManager>.instance.ShowUIPanel(mCfg.specialUi.uiName, true, mCfg.specialUi.funName);
    }

    private void OnClickGet(GameObject go)
    {
        // The recheck keeps a row whose status is no longer DONE from sending a claim.
        if (mInfo == null || mInfo.status != (int)LivenessStatus.DONE)
        {
            return;
        }
        PlayerLivenessRewardReq req = new PlayerLivenessRewardReq();
        req.index = mInfo.index;
        // The row changes nothing itself; its buttons stay as they are until UpdateBt runs again.
        Facade.Instance.SendNotification(RewardCommand.NAME, req, RewardNotes.REWARD_VITALITY);
    }
}
