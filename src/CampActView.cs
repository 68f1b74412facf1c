/*
 * Shows the camp time activity: on each enable it looks up the activity response and its config,
 * fills the time and description labels, and builds one CampActItem row for each reward config.
 * The goto button opens the camp war honor panel when that game system is open for the player, and
 * shows a tip otherwise. Rows are cloned from the hidden nItem template and reused by index on
 * later enables.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using NetProtocol;

public class CampActView : UIViewBase
{
    public UILabel nTimetxt;
    public UILabel nDestxt;
    public UILabel nSubDestxt;
    public UIButton nGotoBt;
    public GameObject nItem;
    public UIScrollView nScroll;
    CfgActivityActivityData cfg;
    List<CampActItem> nItemList = new List<CampActItem>();
    TimeActivityInfoResp Resp;
	// Use this for initialization
	void Start ()
	{
        // The template row stays hidden; only its clones are displayed.
        nItem.SetActive(false);
        Pool.GetComponent<UIEventListener>(nGotoBt).onClick = GotoCampPanel;
	}
    /// <summary>
    ///跳转到沙城界面
    /// </summary>
    /// <param name="go"></param>
    void GotoCampPanel(GameObject go)
    {
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI((int)game_config.game_system.game_system_workcity))
        {
            CloseParam param = new CloseParam();
            // Passed to ShowUIPanel together with funEx as the close parameter of the opened
            // panel.
            param.name = "UI/Prefab/ExcitingAct/OpenServiceComPanel";
            param.funEx = "3";
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarHonorPanel", true, string.Empty, 1, param);
        }
        else
        {
            // Shown when isOpenUI reports that the system is not open.
            TipsManager.ShowTip("该功能暂未开启.");
        }
    }
    void OnEnable()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp((int)game_config.activity_time.camp);
        if (Resp != null)
        {
            // The reward config is looked up by the id of the activity carried in the response.
            cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(Resp.time_act_info.id);
        }
        if (cfg != null && Resp != null)
        {
            nDestxt.text = cfg.timeDesc;
            nSubDestxt.text = cfg.desc;
            // start_time is cast to long before the multiplication by 1000, so the product cannot
            // overflow int.
            string startdate = TimeManager.GetDate((long)Resp.time_act_info.start_time * 1000, true);
            string enddate = TimeManager.GetDate((long)Resp.time_act_info.end_time * 1000, true);
            // The bracketed hex codes are NGUI color tags, and [-] ends each colored span.
            nTimetxt.text = "[D5AF6F]活动时间：[-][78DD3C]" + startdate + " ~ " + enddate + "截止[-]";
            SetInfo();
        }
        // Returns the scroll view to its start after the rows are refreshed.
        nScroll.ResetPosition();
    }
    public void SetInfo()
    {
        for (int i = 0; i < cfg.rewards.Count; i++)
        {
            TimeActivityRewardData TimeActivityRewardcfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActRewardConfigByID(cfg.rewards[i]);
            if (TimeActivityRewardcfg != null)
            {
                GameObject go =  null;
                CampActItem activitem = null;
                // Rows are created only when the index passes the number already cloned; earlier
                // rows are reused.
                if (i >= nItemList.Count)
                {
                    Vector3 v = nItem.transform.localPosition;
                    // Positions come from the reward index i, 145 units down per step (i 2 gives y
                    // − 290), so a reward whose config is missing leaves an empty slot in the
                    // column.
                    v.y = v.y - 145 * i;
                    go = Instantiate(nItem);
                    activitem = go.GetComponent<CampActItem>();
                    // The clone is reparented first, and then the template's local scale and the
                    // computed local position are applied under that parent.
                    go.transform.parent = nItem.transform.parent;
                    go.transform.localScale = nItem.transform.localScale;
                    go.transform.localPosition = v;
                    nItemList.Add(activitem);
                }
                else
                {
                    go = nItemList[i].gameObject;
                    activitem = nItemList[i];
                }
                go.SetActive(true);
                activitem.SetInfo(TimeActivityRewardcfg);
            }
        }
    }
}
