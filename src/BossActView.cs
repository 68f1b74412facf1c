/*
 * Lists kill-boss activity rows from NewActivityManager's cached response. The first activity
 * info's config supplies the description and time text. SortTheResp filters and orders the infos,
 * and SetInfo reuses or clones BossActRewardItem rows from the hidden nItem template, giving each
 * row its own config. The go button opens the exciting-activity panel with a close param pointing
 * back at FestivalComPanel, passing BTN_FEED_ACT_INDEX as funEx. _FirstInit also calls
 * UpdateRed(true) once.
 */
using Config;
using NetProtocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BossActView : Panel {
    public GameObject nItem;
    public UIButton nGotoBt;
    public UILabel nActDestxt;
    public UILabel nActTimetxt;
    public UIScrollView nScroll;
    private KillBossActivityCfg cfg;
    private KillBossActivityInfoResp Resp;
    private List<BossActRewardItem> nItemList = new List<BossActRewardItem>();


    protected override void _FirstInit() {
        Pool.GetComponent<UIEventListener>(nGotoBt).onClick = GotoMountPanel;
        nItem.SetActive(false);
        ManagerTemplate<NewActivityManager>.instance.UpdateRed(true);
    }

    public void CloseMySelf() {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Activity/BossAct/BossActView");
    }

    public void UpdateDataPlane() {
        Resp = ManagerTemplate<NewActivityManager>.instance.mKillBossInfoResp;
        // cfg is only replaced when the response has infos; otherwise the value from an earlier
        // call is kept.
        if (Resp != null && Resp.activity_infos.Length > 0) {
            cfg = ManagerTemplate<NewActivityManager>.instance.GetCfgByid(Resp.activity_infos[0].id);
        }
        if (cfg != null && Resp != null) {
            //活动说明
            nActDestxt.text = cfg.activityDesc;
            nActTimetxt.text = cfg.timeDesc;
            SetInfo();
        }
        // Runs even when nothing was filled, so the list always scrolls back to its start.
        nScroll.ResetPosition();
    }

    private void GotoMountPanel(GameObject go) {
        CloseParam closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
        closeParam.funEx = (FestivalComPanel.BTN_FEED_ACT_INDEX).ToString();
        ManagerTemplate<UIManager>.instance.ShowUIPanel(
            "UI/Prefab/ExcitingAct/ExcitingActPanel", true, "90", 0, closeParam, 100, false);
    }

    protected override void _Init() {
        UpdateDataPlane();
    }

    public void SetInfo() {
        List<MountActivityInfo> resps = SortTheResp(Resp);
        // Every existing row is hidden first, so rows past the new count or without a config stay
        // hidden.
        for (int j = 0; j < nItemList.Count; j++) {
            nItemList[j].gameObject.SetActive(false);
        }
        if (resps.Count <= 0) {
            return;
        }
        for (int i = 0; i < resps.Count; i++) {
            // This local cfg shadows the field and is looked up per row. A row with no config is
            // skipped without being shown.
            KillBossActivityCfg cfg = ManagerTemplate<NewActivityManager>.instance.GetCfgByid(resps[i].id);
            if (cfg != null) {
                GameObject go = null;
                BossActRewardItem dathItem = null;
                // Rows beyond the ones already built are cloned from the hidden template. If the
                // list gets shorter, the extra rows stay hidden.
                if (i >= nItemList.Count) {
                    Vector3 pos = nItem.transform.localPosition;
                    // Row i is placed 145 units below the template; for example, i = 2 lands at
                    // template y − 290.
                    pos.y -= (145 * i);
                    go = GameObject.Instantiate(nItem);
                    dathItem = go.GetComponent<BossActRewardItem>();
                    go.transform.parent = nItem.transform.parent;
                    go.transform.localScale = nItem.transform.localScale;
                    go.transform.localPosition = pos;
                    nItemList.Add(dathItem);
                } else {
                    go = nItemList[i].gameObject;
                    dathItem = nItemList[i];
                }
                go.SetActive(true);
                dathItem.SetInfo(cfg, resps[i]);
            }
        }
    }

    /*
	 * 根据 数据进行 显示
	 * */
    private List<MountActivityInfo> SortTheResp(KillBossActivityInfoResp resp) {
        // Infos with a_state 1 are dropped before sorting.
        List<MountActivityInfo> ls = new List<MountActivityInfo>();
        //id从小到大
        for (int i = 0; i < resp.activity_infos.Length; i++) {
            //活动过期了不显示
            if (resp.activity_infos[i].a_state != 1) {
                ls.Add(resp.activity_infos[i]);
            }
        }
        int rewardcount = ls.Count;
        //把前往的排到最前，已经领取的排到最后
        ls.Sort(delegate (MountActivityInfo sp1, MountActivityInfo sp2) {
            int index1 = rewardcount - sp1.id;
            int index2 = rewardcount - sp2.id;
            int p1index = 0;
            if (sp1.p_state == 0) {
                p1index = 1;
            } else if (sp1.p_state == 1) {
                p1index = 95;
            } else {
                p1index = -200;
            }
            int p2index = 0;
            if (sp2.p_state == 0) {
                p2index = 1;
            } else if (sp2.p_state == 1) {
                p2index = 95;
            } else {
                p2index = -200;
            }
            int id1sort = p1index + index1;
            int id2sort = p2index + index2;
            if (id1sort > id2sort) {
                return -1;
            } else if (id1sort < id2sort) {
                return 1;
            }
            return 0;
        });
        return ls;
    }
}
