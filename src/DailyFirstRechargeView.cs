/*
 * Shows the reward rows of a daily recharge activity. On enable it takes the cached response from
 * NewActivityManager. When that response has entries, it loads reward config 1 and fills the
 * description and time labels. SetInfo filters and orders the entries with SortTheResp, then
 * clones or reuses DailyFirstRewardItem rows from the hidden nItem template, giving each row its
 * reward config, its entry and a flag shared by all rows. While enabled, each message 20031
 * replaces the response and calls SetInfo again; the listener is added in OnEnable and removed in
 * OnDisable.
 */
using PrireLin.Managers;
using NetProtocol;
using System;
using System.Collections.Generic;
using Config;
using UnityEngine;
public class DailyFirstRechargeView : UIViewBase
{

    public GameObject nItem;
    public UIButton nGotoBt;
    public UILabel nActDestxt;
    public UILabel nActTimetxt;
    public UIScrollView nScroll;

    /// <summary>
    /// Loaded in OnEnable only when the cached response has at least one entry, and never cleared,
    /// so a value from an earlier enable can remain.
    /// </summary>
    private NewRechargeConsumeActivityConfig cfg;
    /// <summary>
    /// Latest response, taken from the manager's cache on enable and replaced by each 20031
    /// message; SortTheResp reads it directly, so SetInfo needs it non-null.
    /// </summary>
    DayChargeActivityInfoResp Resp;

    /// <summary>
    /// Row components cloned from nItem, kept across SetInfo calls so rows are reused rather than
    /// cloned again.
    /// </summary>
    private List<DailyFirstRewardItem> nItemList = new List<DailyFirstRewardItem>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nGotoBt).onClick = GotoRechargePanel;
        // The template stays hidden; only its clones are shown.
        nItem.SetActive(false);
        nScroll.ResetPosition();
    }
    /// <summary>
    /// 进入充值
    /// </summary>
    /// <param name="go"></param>
    void GotoRechargePanel(GameObject go)
    {
        // The close parameter carries the festival panel path and, as text, the
        // daily-first-recharge button value, and is handed to ShowUIPanel along with the recharge
        // panel path.
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
        param.funEx = FestivalComPanel.BTN_DAILY_FIRST_RECHARGE.ToString();
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, param);
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so updates reach the view only while it is active.
        ProtocolManager.instance.AddProtocolListent(20031, DailyRechargeActResp);
        Resp = ManagerTemplate<NewActivityManager>.instance.nDailyChargeResp;
        if (Resp != null)
        {
            // With an empty entry array no config is looked up, so the labels and rows are not
            // filled on this enable unless cfg remains from an earlier one.
            if (Resp.continue_recharge_info.Length > 0)
                cfg = ManagerTemplate<NewActivityManager>.instance.NewGetRechargeConsumeActConfig(1);
        }
        

        // Labels and rows are filled here only when both config and response exist; otherwise the
        // view waits for a 20031 message, whose handler calls SetInfo but leaves the labels
        // untouched.
        if(cfg != null)
        {
            if(  null != Resp)
            {
                nActDestxt.text = cfg.desc;
                nActTimetxt.text = "活动时间:[00ff00]" + cfg.timeDes + "[-]";
                SetInfo();
            }
           
        }

        nScroll.ResetPosition();
    }
    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(20031, DailyRechargeActResp);
    }
    void DailyRechargeActResp(params object[] args)
    {
        // The response is in args[1]; a payload of another type becomes null through the as cast
        // and is ignored.
        Resp = args[1] as DayChargeActivityInfoResp;
        if(null != Resp)
        {
            SetInfo();
          
        }
    }
    public void SetInfo()
    {
        // Every existing row is hidden first, then one row is shown again per sorted entry that
        // has a reward config, so entries without config leave no visible row.
        List<ActInfo> SortList = SortTheResp(Resp);
        foreach (var row in nItemList)
            row.gameObject.SetActive(false);
        if (SortList.Count > 0)
        {
            // True when any entry is already claimed or claimable; every row receives it, and
            // DailyFirstRewardItem then disables its recharge button.
            bool isHasDone = false;
            foreach (var item in SortList)
            {
                if (item.p_state == (int)RP_state.PAY_GIVE || item.p_state == (int)RP_state.PAY_CAN_GIVE)
                {
                    isHasDone = true;
                    break;
                }
            }
            for (int i = 0; i < SortList.Count; i++)
            {
                // Reward config is found by the entry's id; a null result skips the entry.
                RechargeConsumeActivityRewardData rdcfg = ManagerTemplate<NewActivityManager>.instance.GetRechargeConsumeActivityRewardConfig(SortList[i].id);
                
                if(null != rdcfg)
                {
                    
                    GameObject go = null;
                    DailyFirstRewardItem script = null;
                    // Rows are cloned from the hidden template only as needed and reused on later
                    // calls; rows left over from a longer earlier list stay hidden.
                    if (i >= nItemList.Count)
                    {
                        // A clone takes the template's parent, scale and local position, so each
                        // clone starts at the template's spot; nothing here offsets it.
                        Vector3 npos = nItem.transform.localPosition;
                        go = (GameObject)Instantiate(nItem);
                        script = go.GetComponent<DailyFirstRewardItem>();
                        go.transform.parent = nItem.transform.parent;
                        go.transform.localScale = nItem.transform.localScale;
                        go.transform.localPosition = npos;
                        nItemList.Add(script);
                    }
                    else
                    {
                        go = nItemList[i].gameObject;
                        script = nItemList[i];
                    }
                    go.SetActive(true);
                    script.SetInfo(rdcfg, SortList[i],isHasDone);
                }
                
            }
        }
    }
    /// <summary>
    /// Returns a new list of the entries whose a_state is not 1, ordered by descending score, where
    /// score = state + (count - id) and state is 1 for PAY_NOT_GIVE, 95 for PAY_CAN_GIVE and 200
    /// otherwise. Example with 3 kept entries: id 1 PAY_NOT_GIVE scores 1+2=3, id 2 PAY_CAN_GIVE
    /// scores 95+1=96, and id 3 PAY_GIVE scores 200+0=200, giving the order 3, 2, 1.
    /// </summary>
    List<ActInfo> SortTheResp(DayChargeActivityInfoResp resp)
    {
        List<ActInfo> tmpresp = new List<ActInfo>(); 

        for (int i = 0; i < resp.continue_recharge_info.Length; i++)
        {
            if (resp.continue_recharge_info[i].a_state != 1)
            {
                tmpresp.Add(resp.continue_recharge_info[i]);
            }
        }


        // Both sides of every comparison use the same rewardcount, so within one state the lower
        // id always scores higher.
        int rewardcount = tmpresp.Count;

        tmpresp.Sort(delegate(ActInfo sp1, ActInfo sp2)
        {
            int scale1 = rewardcount - sp1.id;
            int scale2 = rewardcount - sp2.id;
            int state1;
            if (sp1.p_state == (int)RP_state.PAY_NOT_GIVE)
            {
                state1 = 1;
            }
            else if (sp1.p_state == (int)RP_state.PAY_CAN_GIVE)
            {
                state1 = 95;
            }
            else
            {
                state1 = 200;
            }

            int state2;
            if (sp2.p_state == (int)RP_state.PAY_NOT_GIVE)
            {
                state2 = 1;
            }
            else if (sp2.p_state == (int)RP_state.PAY_CAN_GIVE)
            {
                state2 = 95;
            }
            else
            {
                state2 = 200;
            }
            int st1 = state1 + scale1;
            int st2 = state2 + scale2;
            // Higher score comes first; ties return 0, and List.Sort is not stable, so tied
            // entries can come out in either order.
            if (st1 > st2)
            {
                return -1;
            }
            else if (st1 < st2)
            {
                return 1;
            }
            return 0;
        }
        );

        return tmpresp; 
    }

    DayChargeActivityInfoResp FakeResp()
    {
        DayChargeActivityInfoResp resp = new DayChargeActivityInfoResp();
        ActInfo info1 = new ActInfo();
        info1.id = 23;
        info1.a_state = 2;
        info1.max = 20;
        info1.progress = 10;
        info1.p_state = (int)RP_state.PAY_NOT_GIVE;


        ActInfo info2 = new ActInfo();
        info2.id = 24;
        info2.a_state = 2;
        info2.max = 20;
        info2.progress = 10;
        info2.p_state = (int)RP_state.PAY_GIVE;

        resp.continue_recharge_info = new ActInfo[] {info1,info2 };

        return resp;
    }
}
