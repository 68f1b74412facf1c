/*
 * Shows one timed activity chosen by sub type. A caller sets the sub type and tab index with
 * setSubType; then enabling the view, or BaseUpdateData, fetches the activity's response, records
 * its id in actId and registers the view in the manager's dictionary under that id. setInfo then
 * fills the introduction and the reward rows through TimeActivityViewCommonUtil, plus an optional
 * buy button for the free mount or wing upgrade activities, and for rank activities it requests
 * rank data. Rank replies arrive through a protocol listener added in Start and removed in
 * OnDestroy, and fill the my-rank label and the list shown in rankClone.
 */
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class TimeActivityCommonView : UIViewBase
{
    /// <summary>
    /// Template row; hidden in Start and cloned by the util for each reward row.
    /// </summary>
    public GameObject nItem;
    public UILabel title;
    public UILabel desc;
    public UILabel timeDesc;
    public UILabel myRankName;
    public UILabel myRank;
    public UISprite mySprite;
    public UIScrollView view;
    public UIButton rankInfo;
    public UIButton shopLinked;
    public UILabel shopName;
    public ClonePrefab rankClone;
    public UIButton btnBuy;

    /// <summary>
    /// 活动二级类型
    /// </summary>
    private int subType;
    /// <summary>
    /// Latest response for this view's activity. It is set by setTimeActivityResp, replaced with
    /// setIntroduce's result in setInfo, and null when the manager has none.
    /// </summary>
    protected TimeActivityInfoResp Resp;
    /// <summary>
    /// Activity id taken from the response; stays 0 until a response has been read.
    /// </summary>
    protected int actId;
    private ActivityRankTitle rankTitle;
    private bool isPlayer;
    private CfgActivityActivityData cfg;
    /// <summary>
    /// Tab index given by setSubType; passed as funEx in the CloseParam of panels opened from this
    /// view.
    /// </summary>
    private int index;
    /// <summary>
    /// Pooled reward rows, filled and extended by the util's SetInfo.
    /// </summary>
    protected List<GodArmorRankItem> nItemList = new List<GodArmorRankItem>();
    protected TimeActivityViewCommonUtil util = new TimeActivityViewCommonUtil();
    void Start()
    {
        nItem.SetActive(false);
        // This registers the view under actId so the manager can reach it. actId is only set once
        // a response has arrived, so the view is also registered whenever the response is read.
        if (Resp != null)
        {
            ManagerTemplate<NewActivityManager>.instance.AllTimeActivityUIViewBaseDictionary[actId] = this;
        }
        Pool.GetComponent<UIEventListener>(shopLinked).onClick = shopLinkedBtn;
        Pool.GetComponent<UIEventListener>(rankInfo).onClick = getRankInfo;
        Pool.GetComponent<UIEventListener>(btnBuy).onClick = onBtnBuy;

        // The listener lasts for the object's whole lifetime and is removed only in OnDestroy, so
        // rank replies are handled even while the view is disabled.
        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_RANK_INFO_RESP, OnRankInfoResp);
    }

    void OnDestroy()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_RANK_INFO_RESP, OnRankInfoResp);
    }

    private void OnDisable()
    {
        // Hides the rank popup whenever the view is disabled.
        rankClone.SetActive(false);
    }

    private void OnRankInfoResp(params object[] args)
    {
        // args[1] carries the GetRankInfoResp. For rank activities, a rank number of 0 or below is
        // shown as "无".
        GetRankInfoResp logResp = args[1] as GetRankInfoResp;
        if (util.isRank(actId))
        {
            myRank.text = logResp.rank.my_rank_info.no <= 0 ? "无" : logResp.rank.my_rank_info.no.ToString();
        }

        setRankInfo(logResp);
    }

    void OnEnable()
    {
        // Reloads the response by sub type on every enable; with none found, the view stays as
        // last drawn.
        setTimeActivityResp();
        if (Resp != null)
        {
            setInfo();
        }
    }

    private void setInfo()
    {
        // Config, title and isPlayer are set before any rank request goes out, so they are ready
        // when the reply is drawn.
        cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(actId);
        getTitle();
        isPlayer = isPlayerRankAct();
        // setIntroduce fetches the response again by actId and overwrites Resp, so the later steps
        // use that result.
        Resp = util.setIntroduce(actId, title, desc, timeDesc, myRankName, myRank, mySprite, rankInfo, shopLinked, shopName);
        if (Resp != null)
        {
            util.SetInfo(Resp, nItem, nItemList);
        }

        // Only the free mount and wing upgrade sub types show the buy button. It reads as
        // go-upgrade when the activity is already active and as buy otherwise.
        if (subType == (int)NewActivityManager.TimeActivitySubType. TIME_ACT_SUB_MOUNT_UPGRADE_FREE ||
            subType == (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_WING_UPGRADE_FREE)
        {
            btnBuy.gameObject.SetActive(true);
            if (Resp.time_act_info.is_active == 1)
            {
                btnBuy.SetButtonLabel("我去升级", true);
            }
            else
            {
                btnBuy.SetButtonLabel("我要购买", true);
                btnBuy.isEnabled = true;
            }
        }
        else
        {
            btnBuy.gameObject.SetActive(false);
        }
        // Scroll position is reset after the rows are refreshed.
        view.ResetPosition();
        if (util.isRank(actId))
        {
            // Rank data is requested up front so the my-rank label is filled when the reply
            // arrives.
            ManagerTemplate<NewActivityManager>.instance.GetRankInfoReq(actId);
        }
    }

    public override void BaseUpdateData(object da)
    {
        setTimeActivityResp();
        if (Resp != null)
        {
            setInfo();
        }
    }

    private void shopLinkedBtn(GameObject go)
    {
        string shopAddress = util.getShopPanel(actId);
        // A null address or the literal text "null" in config means there is no linked shop, so
        // the click does nothing.
        if (shopAddress == null || shopAddress.Equals("null"))
        {
            return;
        }
        CloseParam cp = new CloseParam();
        cp.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
        cp.funEx = index.ToString();
        // The CloseParam carries the festival panel path and this view's tab index, and the shop
        // panel opens with close type CLOSE_AFTER_OTHER_SHOW.
        ManagerTemplate<UIManager>.instance.ShowUIPanel(shopAddress, true, string.Empty, (int) UIPanel.CloseType.CLOSE_AFTER_OTHER_SHOW, cp);
    }
    
    public void setSubType(int subType,int index)
    {
        this.subType = subType;
        this.index = index;
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    private void onBtnBuy(GameObject go)
    {
        CloseParam cp = new CloseParam();
        cp.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
        cp.funEx = index.ToString();
        // Nothing happens unless the activity is in the started state. If it is already active,
        // the button opens the wing or mount panel when that function is unlocked. Otherwise, for
        // those two sub types, it buys the activity when gold covers the configured cost, or else
        // shows a tip and jumps to the recharge panel.
        if (Resp.time_act_info.status == (int)NewActivityManager.TimeActivityState.TIME_ACT_START)
        {
            if (Resp.time_act_info.is_active == 1)
            {
                if (subType == (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_WING_UPGRADE_FREE)
                {
                    if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)PlayerManager.sFunction.WING))
                    {
                        TipsManager.ShowTip(547);
                        return;
                    }
                    else 
                    {
                        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Wing/WingNewPanel", true, "0",0,cp);
                    }
                }
                else if (subType == (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_MOUNT_UPGRADE_FREE)
                {
                    if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)PlayerManager.sFunction.MOUNT))
                    {
                        TipsManager.ShowTip(547);
                        return;
                    }
                    else
                    {
                        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mount/MountPanel", true, "0", 0, cp);
                    }
                }
            }
            else if (subType == (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_MOUNT_UPGRADE_FREE ||
                subType == (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_WING_UPGRADE_FREE)
            {
                CfgActivityActivityData cfgActivity = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(Resp.time_act_info.id);
                if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(ConfigGroup.PLAYER_CURRENCY_GOLD) < cfgActivity.cost)
                {
                    TipsManager.ShowTip(2321, CurrencyUtil.GetCurrencyText(ConfigGroup.PLAYER_CURRENCY_GOLD));
                    JumpChargePanel.Show(cp);
                }
                else
                {
                    ManagerTemplate<NewActivityManager>.instance.buyActivity(Resp.time_act_info.id);
                }
            }
        }
    }

    /// <summary>
    /// 获取活动排行信息
    /// </summary>
    private void getRankInfo(GameObject go)
    {
        ManagerTemplate<NewActivityManager>.instance.GetRankInfoReq(actId);
        // Requests fresh rank data and opens the rank popup; OnRankInfoResp fills the popup when
        // the reply arrives.
        rankClone.SetActive(true);
    }

    private ActivityRankTitle getTitle()
    {
        if (cfg != null)
        {
            switch (cfg.subType)
            {
                case (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_COLLECT_BOOKS_RANK:
                case (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_CONSUME_GOLD_RANK:
                case (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_TREASURE_FIND_RANK:
                    // The three rank sub types use a nickname-and-count title. Any other sub type
                    // gets the generic name-and-detail title, but only when rankTitle is still
                    // null.
                    rankTitle = new ActivityRankTitle("排行", "玩家昵称", "次数");
                    break;
            }
        }
        if (rankTitle == null)
        {
            rankTitle = new ActivityRankTitle("排行", "名称", "详情");
        }
        return rankTitle;
    }

    private void setRankInfo(GetRankInfoResp rankInfo)
    {
        ActivityRankView rankView = (ActivityRankView)rankClone.instance;
        if (rankInfo != null)
        {
            TimeActivityRankInfo[] rankInfos = rankInfo.rank.rank_info;
            int len = rankInfos.Length;
            ActivityRankInfo[] activityRankInfo = new ActivityRankInfo[len];
            for (int i = 0; i < len; i++)
            {
                TimeActivityRankInfo info = rankInfos[i];
                // Each server row is copied into the rank view's own type as number, name and
                // value.
                ActivityRankInfo reData = new ActivityRankInfo(info.no, info.name, info.value);
                activityRankInfo[i] = reData;
            }
            rankView.setInfo(activityRankInfo, "排行", rankTitle, rankInfo.rank.my_rank_info.no, PlayerManager.me.id, isPlayer);
        }
        else
        {
            // With no reply, the list is shown empty with my rank 0.
            rankView.setInfo(new ActivityRankInfo[0], "排行", rankTitle, 0, PlayerManager.me.id, isPlayer);
        }
    }

    private bool isPlayerRankAct()
    {
        if (cfg != null)
        {
            // Count-rank activities are flagged as player ranks for the rank view.
            if (cfg.way == (int)NewActivityManager.TimeActivityAchieve.TIME_ACT_ACHIEVE_BY_COUNT_RANK)
            {
                return true;
            }
        }
        return false;
    }

    protected void setTimeActivityResp()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp(subType);
        if (Resp != null)
        {
            actId = Resp.time_act_info.id;
            ManagerTemplate<NewActivityManager>.instance.AllTimeActivityUIViewBaseDictionary[actId] = this;
        }
    }
}
