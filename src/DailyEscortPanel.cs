/*
 * Drives the daily escort panel. On each open, _Init loads the current common escort config, lays
 * out one award item per escort entry and works out whether runs remain. It then calls
 * RefreshInfo, which either fills the panel from the opened escort or asks the server to open one.
 * RefreshInfo also runs on the REFRESH_ESCORT_COMMON event; it places the selection mask on the
 * slot for the cargo's color and recomputes whether the refresh cost is affordable. A refresh
 * click sends the request and starts a spin in Update that moves the mask every third frame until
 * the interval has passed, then settles on the cached slot. The start button may show a confirm
 * view outside double-reward time, and UpdateData handles the information-type escort for event
 * 1021 while keeping the panel hidden.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using Config;
using System.Collections;
using System.Collections.Generic;
using System;

public class DailyEscortPanel : Panel {

    public UIButton btnGet;
    public UIButton btnRefresh;
    public UIToggle isAutoToggle;
    public GameObject autoToggleBg;
    public GameObject awardTemplete;
    public UIGrid awardGrid;

    /// <summary>
    /// Award items cloned from awardTemplete; index i shows escorts[i], and items are kept and
    /// reused across later _Init calls.
    /// </summary>
    private List<DailyEscortAwardItem> awardList = new List<DailyEscortAwardItem>();

    /// <summary>
    /// Config this panel works on. _Init sets it to the current common escort, UpdateData
    /// overwrites it with an information config, and RefreshInfo, OnClickRefresh and the start
    /// handlers read its id, costs and double-time windows.
    /// </summary>
    private CfgDailyEscort dailyEscortCfg;

    public UILabel leftTimesTip;
    public UILabel arrividPos;
    public UILabel costTime;

    public UILabel refreshCost;

    public GameObject choosedMask;
    public GameObject chooseEffect;

	/// <summary>
	/// Set in _Init from used times against allowed times; it gates the start button and is checked
	/// again by both click handlers.
	/// </summary>
	private bool isTimesEnough=false;
	/// <summary>
	/// Recomputed by every RefreshInfo; true when there is no refresh cost or the owned count
	/// covers the first cost entry.
	/// </summary>
	private bool isRefreshGoodsEnough=false;
	public CommonItemSlot costSlot;
	public TiShiView tishiView;

	private int cacheIndex = 0;   //缓存八卦镜最终停的光标位置

    /// <summary>
    /// Slots that the mask and effect are parented to; RefreshInfo maps cargo colors 0, 2, 3 and 4
    /// to indices 0 to 3, and the spin picks any index in the list.
    /// </summary>
    public List<Transform> choosedMaskParentList = new List<Transform>();

    EscortInfo data = new EscortInfo();

    private long pressTime = 0;   //八卦镜转动开始时间

    private int dailyEscortInfoEventId = 1021;

    /// <summary>
    /// Controls hidden while the tishiView confirm is up, and shown again on cancel or on the next
    /// _Init.
    /// </summary>
    public List<GameObject> notTishiGroup = new List<GameObject>();

    #region 协程   
    //八卦镜最终停止时光标的闪动的协程
    IEnumerator ActiveChooseEffect()
    {
        // The effect is hidden first and re-enabled 0.2 s later, so it reappears on the settled
        // slot instead of staying visible during the move.
        chooseEffect.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        chooseEffect.SetActive(true);
    }

    //八卦镜转动时光标的压感动画协程
    IEnumerator YieldSetChooseMask()
    {
        // Update hides the mask when the spin stops; this shows it again 0.7 s later on the cached
        // slot.
        yield return new WaitForSeconds(0.7f);
        choosedMask.SetActive(true);
    }
    #endregion

    //外部调用
    public override void UpdateData(int eventId)
    {
        switch (eventId)
        {
            case 1021:    //玩家通过活跃界面执行某个日常事件/活跃按键时的ID为1021，文档上定义好的。
                // The guide type is cached before the checks, so it is set even when a check below
                // returns early.
                EscortManager.instance.cacheGuildType = (int)GuildedType.daily_escort_info;

                //保证单实例，也就是说，外部点击了两次day_escort_info/ day_escort_common相关的活跃按键，只会显示一个！
                this.gameObject.SetActive(false);

                //日常押镖的情报类型的逻辑
				bool isOwnedFunction = PlayerManager.instance.CheckOwnFunction((int)OwnFunction.day_escort_info);
                // Each failed check shows a localized tip and returns, leaving the panel hidden.
                if (!isOwnedFunction)
                {
					int minLevel = EscortManager.instance.MinLvCanDailyEscort_infomation;
					TipsManager.ShowTip(OTManager.Get("dailyEscort_infoLvLess",minLevel.ToString()));
                    return;
                }
                if (EscortManager.instance.hasCargoByType(3))
                {
                    TipsManager.ShowTip(OTManager.Get("dailyEscortInfoing"));
                    return;
                }
                if (!EscortManager.instance.IsDailyEscortInfoTimesEnough)
                {
					TipsManager.ShowTip(OTManager.Get("dailyEscortLessTimes_info"));
                    return;
                }
                // A non-zero id means an information escort is already open, so no request is
                // sent. The player is guided to the NPC at the first node of the first escort's
                // path instead, walking there if already in that scene, otherwise changing scene.
                if (EscortManager.instance.OpendDailyEscort_info.id != 0)
                {
                    dailyEscortCfg = EscortManager.instance.GetDailyEscortCfgById(EscortManager.instance.OpendDailyEscort_info.id);
                    if (dailyEscortCfg != null)
                    {
                        CfgSingleEscort singleCfg = TaskManager.instance.GetSingleEscortCfg(dailyEscortCfg.escorts[0].id);
                        int sceneId = singleCfg.path[0].scene;
                        if (MapSceneManager.curMapID == sceneId)
                            NpcManager.instance.GuideToNpcNearPos(singleCfg.path[0].npc);
                        else
                            PlayerManager.instance.ChangeScene(singleCfg.path[0].scene, null, false);
                    }
                    return;
                }
                // Nothing is open yet: ask the server to open the current information escort, with
                // the id narrowed to short for the protocol.
                dailyEscortCfg = EscortManager.instance.getCurDailyEscortData((int)DailyEscortType.information);
                if (dailyEscortCfg != null)
                {
                    OpenDailyEscortReq req = new OpenDailyEscortReq();
                    req.id = (short)dailyEscortCfg.id;
                    ProtocolManager.instance.SendMessage((int)ProtocolType.OpenDailyEscort, req);
                }
                break;
        }
    }

    public override void _FunPanel(string funType)
    {

    }

    //通过向后端发送刷新品质的请求，获取了OpendDailyEscort_common数据，数据更新完后会自动调用此函数
    void RefreshInfo(params object[] args)
    {
        isRefreshGoodsEnough = false;   //必须每次刷新前设置为false
		// A non-zero id means the common escort is open, so its cargo can be shown; otherwise the
		// else branch requests it.
		if (EscortManager.instance.OpendDailyEscort_common != null && EscortManager.instance.OpendDailyEscort_common.id != 0)
        {
            CfgSingleEscort singleCfg = TaskManager.instance.GetSingleEscortCfg(EscortManager.instance.OpendDailyEscort_common.escort_id);
            if (singleCfg != null)
            {
                // The destination shown is the scene of the last node in the escort path.
                SceneTemplate infoCfg = MapSceneManager.instance.getMapInfo(singleCfg.path[singleCfg.path.Count - 1].scene);
                if (infoCfg != null)
                {
					arrividPos.text = ColorConst.colorString05 + OTManager.Get("dailyEscortPos") + ColorConst.colorStringA + infoCfg.sceneName;
                }
				// Integer division by 60, so a time of 150 shows as 2 minutes.
				costTime.text = ColorConst.colorString05 + OTManager.Get("dailyEscortCostTime") + ColorConst.colorStringA + singleCfg.time / 60 + "分钟";
				// Cargo color picks the slot, 0→0, 2→1, 3→2 and 4→3; for any other color,
				// cacheIndex and the mask parent keep their previous values.
				if (singleCfg.color == 0)
                {
                    choosedMask.transform.parent = choosedMaskParentList[0].transform;
                    cacheIndex = 0;
                }
                else if (singleCfg.color == 2)
                {
                    choosedMask.transform.parent = choosedMaskParentList[1].transform;
                    cacheIndex = 1;
                }
                else if (singleCfg.color == 3)
                {
                    choosedMask.transform.parent = choosedMaskParentList[2].transform;
                    cacheIndex = 2;
                }
                else if (singleCfg.color == 4)
                {
                    choosedMask.transform.parent = choosedMaskParentList[3].transform;
                    cacheIndex = 3;
                }
                // The local position is reset after reparenting so the mask sits on the slot's
                // origin.
                choosedMask.transform.localPosition = Vector3.zero;

                // The effect follows the same cacheIndex, which Update also reads when a spin
                // ends.
                chooseEffect.transform.parent = choosedMaskParentList[cacheIndex].transform;
                chooseEffect.transform.localPosition = Vector3.zero;
            }

            //刷新货物品质消耗
            if (dailyEscortCfg.refreshCost.Count <= 0)
            {
                isRefreshGoodsEnough = true;
                costSlot.gameObject.SetActive(false);
                refreshCost.gameObject.SetActive(false);
            }
            else
            {
                costSlot.gameObject.SetActive(true);
                refreshCost.gameObject.SetActive(true);
                int ownItemCount = ItemManager.instance.SpecifyItemCount(dailyEscortCfg.refreshCost[0].id);
				refreshCost.text = ColorConst.colorString05 + OTManager.Get("dailyEscortRefreshCost") + dailyEscortCfg.refreshCost[0].num + ColorConst.colorString06 + "(拥有" + ownItemCount + ")";
                costSlot.UpdateSlot(dailyEscortCfg.refreshCost[0].id, Vector3.zero, null);
                // Only the first cost entry is checked. For example, a cost of 5 with 3 owned
                // leaves this false, so a refresh click opens the material source panel instead of
                // sending a request.
                isRefreshGoodsEnough = dailyEscortCfg.refreshCost[0].num <= ownItemCount;
            }
        }
        else    //此时在等待后端数据的传回
        {
            // No opened escort yet: send the open request; RefreshInfo runs again whenever
            // REFRESH_ESCORT_COMMON is raised.
            OpenDailyEscortReq req = new OpenDailyEscortReq();
            req.id = (short)dailyEscortCfg.id;
            ProtocolManager.instance.SendMessage((int)ProtocolType.OpenDailyEscort, req);
        }
    }

    /// <summary>
    /// Runs on each open. It registers RefreshInfo, resets the buttons and counts, builds the award
    /// items, then calls RefreshInfo once directly so the panel is filled or the open request is
    /// sent.
    /// </summary>
    protected override void _Init()
    {
        isAutoToggle.value = true;   //在Inspector上设置却无效果，规定为true即green模式
        // Stops any spin left over from a previous open.
        canLoopCheck = false;
        // Paired with the removal in OnDisable, so each open holds one registration.
        EventManager.instance.AddEventListener(EventManager.instance, "REFRESH_ESCORT_COMMON", RefreshInfo);
        leftTimesTip.text = string.Empty;
        btnGet.isEnabled = false;
        isTimesEnough = false;
        dailyEscortCfg = EscortManager.instance.getCurDailyEscortData((int)DailyEscortType.common);
        if (dailyEscortCfg != null)
        {
            for (int i = 0; i < dailyEscortCfg.escorts.Count; i++)
            {
                GameObject g = null;
                DailyEscortAwardItem item = null;
                // A new item is cloned only when the list is shorter than the escort count;
                // existing items are reused.
                if (i >= awardList.Count)
                {
                    Vector3 templetePos = awardTemplete.transform.localPosition;
                    g = Instantiate(awardTemplete);

                    item = g.GetComponent<DailyEscortAwardItem>();
                    // The clone takes the template's parent, scale and position;
                    // awardGrid.Reposition then lays all items out.
                    g.transform.parent = awardTemplete.transform.parent;
                    g.transform.localScale = awardTemplete.transform.localScale;
                    g.transform.localPosition = templetePos;

                    awardList.Add(item);
                }
                else
                {
                    g = awardList[i].gameObject;
                    item = awardList[i];
                }
                g.SetActive(true);
                CfgSingleEscort singleCfg = TaskManager.instance.GetSingleEscortCfg(dailyEscortCfg.escorts[i].id);
                item.SetInfo(singleCfg);
            }
            awardGrid.Reposition();
			// Shows the opened escort's times over the allowed count, which is base times plus VIP
			// extra times; for example, 2 with base 3 and 1 extra shows 2/4. It shows 0 when
			// nothing is opened.
			leftTimesTip.text = ColorConst.colorString05 + OTManager.Get("dailyEscortLeftTimes") + ColorConst.colorStringA + (EscortManager.instance.OpendDailyEscort_common != null ? EscortManager.instance.OpendDailyEscort_common.times + "/" + (dailyEscortCfg.times + EscortManager.instance.GetVipExtraTimes(dailyEscortCfg.type)) : "0");
            // True while times is below that same total, for example 2 < 4; false when no data is
            // opened.
            isTimesEnough = EscortManager.instance.OpendDailyEscort_common != null ? EscortManager.instance.OpendDailyEscort_common.times < dailyEscortCfg.times + EscortManager.instance.GetVipExtraTimes(dailyEscortCfg.type) : false;
        }
        btnGet.isEnabled = isTimesEnough;
        btnRefresh.isEnabled = true;

		RefreshInfo();
		// The confirm view starts hidden and the normal controls visible.
		tishiView.gameObject.SetActive(false);
		notTishiGroup.ForEach (e => e.SetActive (true));
    }

    void OnDisable()
    {
		EventManager.instance.RemoveEventListener(EventManager.instance, "REFRESH_ESCORT_COMMON", RefreshInfo);
        //由于协程对未激活物体无效
        StopCoroutine("ActiveChooseEffect");
        chooseEffect.SetActive(false);
        StopCoroutine("YieldSetChooseMask");
        // The effect is left hidden and the mask visible, so closing during a spin does not leave
        // them mid-animation for the next open.
        choosedMask.SetActive(true);
    }

    void ToggleChanged()
    {
        // The background follows the toggle; the same value becomes is_onekey in the refresh
        // request.
        autoToggleBg.SetActive(isAutoToggle.value);
    }

    //只调用响应一次
    protected override void _FirstInit()
    {
        // Handlers are bound here once, so repeated _Init calls do not stack click callbacks.
        Pool.GetComponent<UIEventListener>(btnGet).onClick = OnClickGet;
        Pool.GetComponent<UIEventListener>(btnRefresh).onClick = OnClickRefresh;
    
        EventDelegate.Add(isAutoToggle.onChange, ToggleChanged);

        // The template stays hidden; only its clones are shown.
        awardTemplete.SetActive(false);

		// nBtTwo confirms the start and nBtOne closes the confirm view.
		Pool.GetComponent<UIEventListener>(tishiView.nBtTwo).onClick = OnClickContine;
		Pool.GetComponent<UIEventListener>(tishiView.nBtOne).onClick = OnClickCancle;
    }

    /// <summary>
    /// canLoopCheck is true while a refresh spin runs; interval is compared against server time
    /// elapsed since pressTime to end it; frameCount throttles the spin.
    /// </summary>
    bool canLoopCheck = false;
    int interval = -1;
    long frameCount = 0;   //帧数计数

    void Update()
    {
        // Work happens only on every third frame, for example frames 3, 6 and 9.
        ++frameCount;
        if (frameCount % 3 == 0 && canLoopCheck)
        {
            if ((ManagerTemplate<TimeManager>.instance.CurServerTime() - pressTime) < interval)
            {
                // During the spin the mask jumps to a random slot and stays hidden; the int
                // overload of Random.Range excludes the upper bound.
                int index = UnityEngine.Random.Range(0, choosedMaskParentList.Count);
                randomShow(index);
                choosedMask.SetActive(false);
            }
            else
            {
                // Spin over: put the mask and effect on the slot last cached by RefreshInfo, show
                // the mask after a delay, flash the effect and re-enable refresh.
                choosedMask.transform.parent = choosedMaskParentList[cacheIndex].transform;
                choosedMask.transform.localPosition = Vector3.zero;
                choosedMask.SetActive(false);
                StartCoroutine("YieldSetChooseMask");

                chooseEffect.transform.parent = choosedMaskParentList[cacheIndex].transform;
                chooseEffect.transform.localPosition = Vector3.zero;
                StartCoroutine("ActiveChooseEffect");

                canLoopCheck = false;
                btnRefresh.isEnabled = true;
            }
        }
    }

    void randomShow(int index)
    {
        // The index is used only when it is below Count.
        if ((choosedMaskParentList.Count) >= (index + 1))
        {
            choosedMask.transform.parent = choosedMaskParentList[index].transform;
            choosedMask.transform.localPosition = Vector3.zero;
        }
    }

    //refresh按钮
    void OnClickRefresh(GameObject go)
    {
		// Checks run in this order: level, max quality, cargo in progress, run count, refresh
		// cost. The first failure shows a tip or the material source panel, and nothing is sent.
		bool isOwnedFunction = PlayerManager.instance.CheckOwnFunction((int)OwnFunction.day_escort_common);
        if (!isOwnedFunction)
        {
			int minLevel = EscortManager.instance.MinLvCanDailyEscort_common;
			TipsManager.ShowTip(OTManager.Get("dailyEscortLvLess",minLevel.ToString()));
            return;
        }
        if (EscortManager.instance.IsCurDailyEscortCommonMaxQualiyt)
        {
			TipsManager.ShowTip(OTManager.Get("dailyEscortCommonMaxQuality2"));
            return;
        }
        if (EscortManager.instance.hasCargoByType(2))
        {
            TipsManager.ShowTip(OTManager.Get("dailyEscortCommoning"));
            return;
        }
        if (!isTimesEnough)
        {
			TipsManager.ShowTip(OTManager.Get("dailyEscortLessTimes_common"));
            return;
        }
        if (!isRefreshGoodsEnough)
        {
			// Opens the source panel for the cost item currently shown in costSlot.
			TipsManager.ShowMaterialOutPutPanel(costSlot.Item.itemcfg.id,new CloseParam());
            return;
        }
        if (dailyEscortCfg != null)
        {
            RefreshDailyEscortReq req = new RefreshDailyEscortReq();
            req.id = (short)dailyEscortCfg.id;
            // Sends 1 when the toggle is on and 0 otherwise.
            req.is_onekey = isAutoToggle.value ? ((byte)1) : ((byte)0);
            ProtocolManager.instance.SendMessage((int)ProtocolType.RefreshDailyEscort, req);

            // Starts the spin that Update ends after the interval; refresh stays disabled until
            // then.
            pressTime = ManagerTemplate<TimeManager>.instance.CurServerTime();
            canLoopCheck = true;
            btnRefresh.isEnabled = false;
        }
    }

	/// <summary>
	/// Confirm from the tishiView: sends the same start request as the last step of OnClickGet,
	/// without repeating its checks, and closes the panel.
	/// </summary>
	void OnClickContine(GameObject go)
	{
		StartDailyEscortReq req = new StartDailyEscortReq ();
		req.id = (short)dailyEscortCfg.id;  
		req.escort_id = EscortManager.instance.OpendDailyEscort_common.id;
		ProtocolManager.instance.SendMessage((int)ProtocolType.StartDailyEscort, req);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Closing the confirm view restores the normal controls without sending anything.
	/// </summary>
	void OnClickCancle(GameObject go)
	{
		tishiView.gameObject.SetActive (false);
		notTishiGroup.ForEach (e => e.SetActive (true));
	}

    //开始按钮
    void OnClickGet(GameObject go)
    {
		bool isOwnedFunction = PlayerManager.instance.CheckOwnFunction((int)OwnFunction.day_escort_common);
        if (!isOwnedFunction)
        {
			int minLevel = EscortManager.instance.MinLvCanDailyEscort_common;
			TipsManager.ShowTip(OTManager.Get("dailyEscortLvLess",minLevel.ToString()));
            return;
        }
        if (EscortManager.instance.hasCargoByType(2))
        {
			TipsManager.ShowTip(OTManager.Get("dailyEscortCommoning"));
            return;
        }
        if (!isTimesEnough)
        {
			TipsManager.ShowTip(OTManager.Get("dailyEscortLessTimes_common"));
            return;
        }

		//直接使用双倍时间段进行判断提示
		if(!EscortManager.instance.IsEscortDouble)
		{
			// Builds the start of the confirm text; the loop appends the next window's range and
			// the closing bracket.
			tishiView.nDec0.text = ColorConst.colorStringA+"当前不在"+ColorConst.colorString06+"双倍奖励"+ColorConst.colorStringA+"时间，是否接受任务？\n（下次双倍时间："+ColorConst.colorString06;
			bool isDouble = true;
			int nHour,nMinute,nSecond;
			ManagerTemplate<TimeManager>.instance.GetTimeFormat (out nHour,out nMinute,out nSecond);
			for(int i=0;i<dailyEscortCfg.multiTime.Count;i++)
			{
				// Seconds of the day from the hour, minute and second; for example, 14:30:05 gives
				// 52205.
				int curTime = nHour * 3600 + nMinute*60 + nSecond;
				// The first window that starts after now is listed, and the confirm is shown.
				// isDouble stays true only when every window has already ended, and then the start
				// is sent without the confirm.
				if(dailyEscortCfg.multiTime[i].from > curTime)
				{
					// A comma follows the range unless this is the last window.
					tishiView.nDec0.text += TimeTool.GetTimeStr2(dailyEscortCfg.multiTime[i].from)+"-"+TimeTool.GetTimeStr2(dailyEscortCfg.multiTime[i].to) + (i==dailyEscortCfg.multiTime.Count-1 ? "" : "，");
					tishiView.nDec0.text += ColorConst.colorStringA+"）";
					isDouble = false;
					break;
				}
				if(dailyEscortCfg.multiTime[i].to > curTime)
				{
					isDouble = false;
				}
			}
			if(!isDouble)
			{
				// Shows the confirm and hides the other controls; OnClickContine or OnClickCancle
				// continues from here.
				tishiView.gameObject.SetActive(true);
				notTishiGroup.ForEach (e => e.SetActive (false));
				return;
			}
		}
		// Sends the start with the config id and the opened common escort id, then hides the
		// panel.
		StartDailyEscortReq req = new StartDailyEscortReq ();
		req.id = (short)dailyEscortCfg.id;  
		req.escort_id = EscortManager.instance.OpendDailyEscort_common.id;
		ProtocolManager.instance.SendMessage((int)ProtocolType.StartDailyEscort, req);
		this.gameObject.SetActive(false);
    }
}
