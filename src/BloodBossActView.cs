/*
 * Shows a timed special-boss activity panel. It reads the kill-special-boss response cached on
 * ActivityManager and looks up the activity and reward configs by the response id. It then picks
 * one of three display states: ended, boss up now, or waiting for the next refresh. The go button
 * opens a confirm dialog, created on first use from nClonePrefab; confirming changes scene to the
 * boss's sceneId. _Init hides that dialog and then rebuilds the view from the cached response.
 * Reward rows are cloned from nBossItem into mBloodBossItemList and filled one per reward config.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodBossActView : Panel {
    public UIButton nGotoBt;
    public UILabel nActDestxt;
    public UILabel nActTimetxt;
    public UILabel nBossName;
    public UITexture nNoneMTex;
    public TextureAssetLoader nLoadTex;
    public BloodBossItem nBossItem;
    private Config.SpecialBoss mSpecialBoss;
    private List<BloodBossItem> mBloodBossItemList = new List<BloodBossItem>();
    public ClonePrefab nClonePrefab;
    private TiShiView nTiShiPlane;
    public GameObject frame;
    public MonsterView monsterView;
    /// <summary>
    /// The dialog is created and wired to ClosePlane/EnterPlane only on its first show. A hide
    /// request before that returns early, so the prefab instance is never made just to be hidden.
    /// </summary>
    private void ShowTiShi(bool isShow) {
        if (isShow == false && nTiShiPlane == null) {
            return;
        }
        if (nTiShiPlane == null) {
            nTiShiPlane = (TiShiView)nClonePrefab.instance;
            nTiShiPlane.setEvent(ClosePlane, EnterPlane);
        }
        nClonePrefab.SetActive(isShow);
    }

    public void ClosePlane(GameObject go) {
        ShowTiShi(false);
    }

    public void EnterPlane(GameObject go) {
        // mSpecialBoss is null when the last refresh had boss_id 0 or no config matched it, so the
        // player gets the "over or killed" tip instead of a scene change.
        if (mSpecialBoss != null) {
            if (MapSceneManager.curMapID != mSpecialBoss.sceneId) {
                ManagerTemplate<PlayerManager>.instance.ChangeScene(mSpecialBoss.sceneId);
            } else {
                TipsManager.ShowTip("您已在当前场景");
            }
            ShowTiShi(false);
        } else {
            TipsManager.ShowTip("活动时间已过或者已被击杀");
        }
    }

    protected override void _FirstInit() {
        Pool.GetComponent<UIEventListener>(nGotoBt).onClick = GotoMountPanel;
    }

    public void CloseMySelf() {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Activity/BossAct/BloodBossActView");
    }

    /// <summary>
    /// Returns the first specialBoss entry whose bossId equals id, or null when none matches.
    /// </summary>
    private Config.SpecialBoss getBossName
        (Config.KillSepcialBossActivityCfg ksbc, int id) {
        return ksbc.specialBoss.Find(e => { return e.bossId == id; });
    }

    public void UpdateDataPlane() {
        var resp = ManagerTemplate<ActivityManager>.instance.nKillSpecialBossInfoResp;
        if (resp == null) {
            return;
        }
        var ksbc = ManagerTemplate<ActivityManager>.instance.getKillBossActivityCfg(resp.id);
        var ksbrcs = ManagerTemplate<ActivityManager>.instance.getKillBossRewardActivityCfg(resp.id);
        //活动说明
        nBossItem.gameObject.SetActive(false);
        // The template is hidden and ksbrcs.Count rows are requested; the loop at the end still
        // hides any list entries past that count.
        ManagerTemplate<UIManager>.instance.getCloneList(nBossItem, nBossItem.gameObject, new Vector3(0, -145, 0), 1, ksbrcs.Count, mBloodBossItemList);
        nActDestxt.text = ksbc.activityDesc;
        nActTimetxt.text = ksbc.timeDesc;
        // Cleared on every refresh so a boss from an earlier response is not kept once boss_id is
        // 0.
        mSpecialBoss = null;
        if (resp.boss_id != 0) {
            mSpecialBoss = getBossName(ksbc, resp.boss_id);
        }
        var curTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        // Ended state: no next start time, and either is_die is 0 or the server time is past
        // end_time. Example: next_start_time 0, is_die 1, curTime after end_time gives the ended
        // text.
        if (resp.next_start_time == 0 && (resp.is_die == 0 || curTime > resp.end_time)) {
            nBossName.text = "活动已结束,敬请期待下次";
            nLoadTex.gameObject.SetActive(false);
            _HideMonsterView();
            nGotoBt.gameObject.SetActive(false);
        } else if (curTime > resp.start_time && curTime < resp.end_time) {
            // is_die 1 shows the monster model and an enabled go button; any other value shows the
            // loaded boss texture and the kill label.
            if (resp.is_die == 1) {
                _ShowMonsterView();
                // mSpecialBoss is dereferenced here, so this branch needs boss_id to have matched
                // a config.
                nBossName.text = ManagerTemplate<TimeManager>.instance.GetDateByFormat(resp.start_time, "HH:mm") + "-" + ManagerTemplate<TimeManager>.instance.GetDateByFormat(resp.end_time, "HH:mm") + "  " + mSpecialBoss.name;
                nGotoBt.gameObject.SetActive(true);
                nGotoBt.isEnabled = true;
                nGotoBt.SetButtonLabel("前 往");
                frame.SetActive(false);
            }
            else {
                nNoneMTex.gameObject.SetActive(false);
                nLoadTex.gameObject.SetActive(true);
                nLoadTex.SetAsset(mSpecialBoss.bossRes);
                nBossName.text = ManagerTemplate<TimeManager>.instance.GetDateByFormat(resp.start_time, "HH:mm") + "-" + ManagerTemplate<TimeManager>.instance.GetDateByFormat(resp.end_time, "HH:mm") + mSpecialBoss.name;
                nGotoBt.gameObject.SetActive(true);
                nGotoBt.isEnabled = false;
                nGotoBt.SetButtonLabel("已击杀");
                frame.SetActive(true);
                // The button is shown and labelled above, then hidden here, so in this state it
                // ends up not visible.
                nGotoBt.gameObject.SetActive(false);
            }
        }
        else {
            // Reached before start_time, or after end_time when next_start_time is set; shows the
            // next refresh time as HH:mm.
            nBossName.text = ManagerTemplate<TimeManager>.instance.GetDateByFormat(resp.next_start_time, "HH:mm") + "将刷新神秘BOSS";
            monsterView.gameObject.SetActive(false);
            nLoadTex.gameObject.SetActive(false);
            nNoneMTex.gameObject.SetActive(true);
            nGotoBt.gameObject.SetActive(false);
            frame.SetActive(false);
        }

        // Existing clones are reused; entries past the reward count are hidden rather than
        // destroyed.
        for (var i = 0; i < mBloodBossItemList.Count; i++) {
            if (i < ksbrcs.Count) {
                mBloodBossItemList[i].gameObject.SetActive(true);
                mBloodBossItemList[i].setInfo(ksbrcs[i]);
            } else {
                mBloodBossItemList[i].gameObject.SetActive(false);
            }
        }
    }

    private void _ShowMonsterView() {
        monsterView.gameObject.SetActive(true);
        nNoneMTex.gameObject.SetActive(false);
        monsterView.InitBodyView(mSpecialBoss.bossId);
        // Resets the body sprite tint to opaque white each time the model is shown.
        monsterView.body.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
    }

    private void _HideMonsterView() {
        nNoneMTex.gameObject.SetActive(true);
        monsterView.gameObject.SetActive(false);
    }

    private void GotoMountPanel(GameObject go) {
        // With no resolved boss the click does nothing.
        if (mSpecialBoss != null) {
            ShowTiShi(true);
            nTiShiPlane.setBtName("取 消", "确 定");
            nTiShiPlane.setDec(mSpecialBoss.name + "已刷新，是否前往虐杀？");
        }
    }

    protected override void _Init() {
        ShowTiShi(false);
        UpdateDataPlane();
    }

    protected override void _OnDestroy() {
        base._OnDestroy();
        // Releases the monster view's resources after the base teardown.
        monsterView.disposeRes();
    }
}
