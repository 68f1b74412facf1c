/*
 * Shows the group-buy activity: its time window, description, the player's points, one
 * PeopleBuyItem per purchasable entry, and the exchange reward that points can buy. Data comes
 * from NewActivityManager's stored response on start and from each PEOPLE_BUY_INFO_RESP message
 * afterwards. The listener is added in _Start and removed in _OnDestroy, and both data paths end
 * in initView. initView lays out the entries, then initExchangeReward loads the exchange config,
 * sets the exchange button and red point, and fills the reward slots.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using System.Collections.Generic;
using Config;

/*
 * 满人全民抢购
 */ 
public class PeopleBuyView : Panel 
{
    //活动描述
    public UILabel desc;
    //时间
    public UILabel time;
    //物品坐标
    public GameObject icopos;
    //整合
    public UILabel integral;
    //兑换
	public UIButton exchangeBtn;
    public UIScrollView scrollView;
    //预制体
    public GameObject item;

    /// <summary>
    /// Latest group-buy info, replaced by each protocol message.
    /// </summary>
    PeopleBuyInfoResp resp;
    TimeActivityInfoResp timeResp;

    /// <summary>
    /// Set by initExchangeReward; exchange checks the points against it before sending a request.
    /// </summary>
    CfgExhangePeopleBuy cfgExchange;

    List<PeopleBuyItem> items = new List<PeopleBuyItem>();
    List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

    protected override void _Start()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.PEOPLE_BUY_INFO_RESP, infoResp);
        Pool.GetComponent<UIEventListener>(exchangeBtn).onClick = exchange;
        resp = getPeopleBuyInfoResp();
        initView();
    }

    protected override void _OnDestroy()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PEOPLE_BUY_INFO_RESP, infoResp);
    }
    
    void exchange(GameObject go)
    {
		DaltaVo.Log(string.Format("PeopleBuyView resp = {0}", resp), string.Empty);
		DaltaVo.Log(string.Format("PeopleBuyView cfgExchange = {0}", cfgExchange), string.Empty);
        // Requires both the response and the exchange config plus at least fen points; 80 points
        // against a fen of 100 sends nothing.
        if (resp != null && cfgExchange != null && resp.integral >= cfgExchange.fen)
        {
            ManagerTemplate<NewActivityManager>.instance.peopleExchange();
        }
    }

    void infoResp(params object[] args)
    {
        // The payload is read from the second argument. A value of another type becomes null, and
        // initView then returns early.
        resp = args[1] as PeopleBuyInfoResp;
        initView();
    }

    public void initView()
    {
        this.timeResp = getTimeActivityResp();

        // Nothing is redrawn without both responses or when the timed activity status is 0, 4 or
        // 5, so the widgets keep their previous content.
        if (this.resp == null || this.timeResp == null || timeResp.time_act_info.status == 0 || timeResp.time_act_info.status == 5 || timeResp.time_act_info.status == 4)
        {
            return;
        }
        // Times are in seconds and multiplied by 1000L, giving millisecond values computed in long
        // arithmetic so large timestamps do not overflow int.
        string startTime = TimeManager.GetDate(timeResp.time_act_info.start_time * 1000L, true);
        string endTime = TimeManager.GetDate(timeResp.time_act_info.end_time * 1000L, true);
        time.text = startTime + " - " + endTime;
        integral.text = this.resp.integral.ToString();
        Config.CfgActivityActivityData cfgTimeActivityData = getTimeActivityConfig(timeResp.time_act_info.id);
        if (cfgTimeActivityData != null)
        {
            this.desc.text = cfgTimeActivityData.desc;
        }
        PeopleBuyInfo[] infos = resp.info;
        if (infos != null && infos.Length > 0)
        {
            int id = infos[0].id;
            setItemInfo(infos);
        }
        initExchangeReward();
    }

    private void setItemInfo(PeopleBuyInfo[] infos)
    {
        if (infos != null)
        {
            for (int i = 0, ie = infos.Length; i < ie; i++)
            {
                GameObject obj = null;
                PeopleBuyItem buyItemView = null;
                // An entry view is cloned from the item prefab only when there are more entries
                // than views. Clones are placed 320 units apart along x under the prefab's parent,
                // and existing ones are reused.
                if (i >= items.Count)
                {
                    Vector3 bPostion = item.transform.localPosition;
                    bPostion.x = bPostion.x + 320 * i;
                    //预制体
                    obj = (GameObject)Instantiate(item);
                    buyItemView = obj.GetComponent<PeopleBuyItem>();
                    obj.transform.parent = item.transform.parent;
                    obj.transform.localScale = item.transform.localScale;
                    obj.transform.localPosition = bPostion;
                    items.Add(buyItemView);
                }
                else
                {
                    buyItemView = items[i];
                    obj = buyItemView.gameObject;
                }
                obj.SetActive(true);
                // Every entry except the last shows its arrow, so with three entries only the
                // first two have arrows.
                if (i == ie - 1)
                {
                    buyItemView.setInfo(infos[i], false);
                }
                else
                {
                    buyItemView.setInfo(infos[i], true);
                }
            }
        }
    }

    private TimeActivityInfoResp getTimeActivityResp()
    {
        return ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp(9, 16);
    }

    private CfgActivityActivityData getTimeActivityConfig(int id)
    {
        return ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(id);
    }

    private PeopleBuyInfoResp getPeopleBuyInfoResp()
    {
        return ManagerTemplate<NewActivityManager>.instance.peopleBuyInfoResp;
    }

    private CfgPeopleBuy getCfgPeopleBuy(int id)
    {
        return ManagerTemplate<NewActivityManager>.instance.getCfgPeopleBuy(id);
    }

    private void initExchangeReward()
    {
        // Expects resp to be set; initView only calls this after its null checks.
        int exchangeId = resp.exchange_id;
        cfgExchange = ManagerTemplate<NewActivityManager>.instance.getCfgExchangePeopleBuy(exchangeId);
		if (cfgExchange == null)
		{
			return;
		}

		//得到兑换的奖励配置
        List<ExhangePeopleBuyGoods> goods = cfgExchange.goods;
        // The same points-versus-fen test drives both the button and the PEOPLE_BUY_ACTIVITY red
        // point.
        if (resp.integral >= cfgExchange.fen)
        {
            exchangeBtn.isEnabled = true;
        }
        else
        {
            exchangeBtn.isEnabled = false;
        }
		ManagerTemplate<RedPointManager>.instance.updateRedPoint("PEOPLE_BUY_ACTIVITY", exchangeBtn.isEnabled);
        //兑换奖励
        for (int i = 0, ie = goods.Count; i < ie; i++)
        {
            CommonItemSlot slot = null;
            // Reward slots are created on demand under icopos, 120 units apart along x at scale
            // 0.75, and reused on later calls.
            if (nRewardsGood.Count <= i)
            {
                Vector3 localPosition = icopos.transform.localPosition;
                localPosition.x = localPosition.x + (i*120);
                slot = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                slot.gameObject.transform.localPosition = localPosition;
                slot.gameObject.transform.parent = icopos.transform;
                slot.gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                nRewardsGood.Add(slot);
            }
            else
            {
                slot = nRewardsGood[i];
            }
            slot.UpdateSlotWithNum(goods[i].goodsId, Vector3.zero, goods[i].number, nRewardsGood[i].txtItemName);

            slot.border.gameObject.SetActive(true);
            slot.gameObject.SetActive(true);
        }
    }
}
