/*
 * Keeps the client-side state for the cross-server battle mode, plus lookups in several related
 * config tables. OnInit caches those tables and registers response handlers. Most handlers check
 * the result code in args[0], store the payload from args[1] in a public field, and then refresh
 * an open panel, raise an event or open a panel. Other code reads those fields; for example,
 * ClickStone reads nCrossSceneStateResp and nCrossMyInfoResp to enforce the ore carry limit.
 * ClickStone and OnStopPathGuide work as a pair: when the stone is out of reach, the player walks
 * next to it and the click is retried on arrival.
 */
using UnityEngine;
using Config;
using PrireLin.Managers;
using NetProtocol;
using System;
/// <summary>
/// 跨服战亾
/// </summary>
public class CrossServiceBattleManager : ManagerTemplate<CrossServiceBattleManager>
{
    //跨服战配置表
    public CrossServiceBattleConfigTbl nCSBattleCfg;

    //是否在排队中
    public bool isLining = false;

    //跨服战状态
    public CrossFightStateResp nBattleStateResp;

    //跨服战报名排队信息
    public CrossFightRegisterResp nBattleRegisterResp;

    //跨服战报名CD信息
    public CorssFightRegisterCdResp nBattleCdResp;

    /// <summary>
    /// 跨服场景状态
    /// </summary>
    public CrossFightSceneStateResp nCrossSceneStateResp;

    /// <summary>
    /// 跨服荣誉值
    /// </summary>
    public CrossFightSceneHonorResp nCrossSceneHonorResp;

    /// <summary>
    /// 玩家跨服场景信息
    /// </summary>
    public CrossFightMyInfoResp nCrossMyInfoResp;
    /// <summary>
    /// 采矿信息
    /// </summary>
    public MapCollectResp nMapCollectResp;
    /// <summary>
    /// 取消采矿
    /// </summary>
    public MapCollectCancelResp nmapCollectCancelResp;

    /// <summary>
    /// The stone most recently accepted by ClickStone. OnStopPathGuide retries the click on it
    /// after the walk ends, and GetCurStoneNpc returns it.
    /// </summary>
    public StoneNpc mCurStoneNpc;

    /// <summary>
    /// 跨服结算信息
    /// </summary>
    public CrossFightResultResp nCrossFightResultResp;

    /// <summary>
    /// 复活CD
    /// </summary>
    public ReliveCdResp nReliveCdResp;

    //符神配置表
    public DataGodEquipTbl nRareWearDataTbl;
    
    //神兵激活
    public DataActiveGodWeaponCfgTbl nActiveRareWeaponCfgTbl;

    //神兵修炼
    public DataPraticeGodWeaponCfgTbl nPraticeRareWeaponCfgTbl;

    //神兵洗练
    public DataRefreshGodWeaponCfgTbl nRefreshRareWeaponCfgTbl;

    //时装表
    public Config.DataFashionTbl nDataFashionTbl;

    public GodWeaponInfoResp godWeaponInfoResp;

    public GodWeaponPracInfoResp godWeaponPracInfoResp;

    public GodArmorResp godArmorResp;

    public CrossFightRankResp crossFightRankResp;

	//红包列表
	public RedEnvelopeInfoResp nMoneyRespList;

    /// <summary>
    /// Tables are cached before any handler is registered, so the lookup helpers have data by the
    /// time responses arrive. Each registration here has a matching removal in OnDispose, with the
    /// same code and the same method.
    /// </summary>
    protected override void OnInit()
    {
        nCSBattleCfg = ConfigDataManage.getInstance().CrossServiceBattleConfigTbl;
        nRareWearDataTbl = ConfigDataManage.getInstance().DataGodEquipTbl;
        nActiveRareWeaponCfgTbl = ConfigDataManage.getInstance().DataActiveGodWeaponCfgTbl;
        nPraticeRareWeaponCfgTbl = ConfigDataManage.getInstance().DataPraticeGodWeaponCfgTbl;
        nRefreshRareWeaponCfgTbl = ConfigDataManage.getInstance().DataRefreshGodWeaponCfgTbl;
        nDataFashionTbl = ConfigDataManage.getInstance().DataFashionTbl;
        ProtocolManager.instance.AddProtocolListent(CommandCode.CROSS_FIGHT_STATE_RESP, new EventListener(OnGetBattleState));
        ProtocolManager.instance.AddProtocolListent(CommandCode.CROSS_FIGHT_REGISTER_RESP, new EventListener(StartLineResp));
        ProtocolManager.instance.AddProtocolListent(CommandCode.CORSS_FIGHT_REGISTER_CD_RESP, new EventListener(BattleCdResp));
        // Raised on every map change. LoadScene uses it to open or close the battle scene panel,
        // depending on the new map's scene type.
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_PREPARED", new EventListener(LoadScene), false, false);
        ProtocolManager.instance.AddProtocolListent(CommandCode.CROSS_FIGHT_SCENE_STATE_RESP, new EventListener(OnFightSceneStateResp));
        ProtocolManager.instance.AddProtocolListent(CommandCode.CROSS_FIGHT_SCENE_HONOR_RESP, new EventListener(OnFightSceneHonorResp));
        ProtocolManager.instance.AddProtocolListent(CommandCode.CROSS_FIGHT_MY_INFO_RESP, new EventListener(OnFightMyInfoResp));
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_COLLECT_RESP, new EventListener(OnCollectResp));
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_COLLECT_CANCEL_RESP, new EventListener(OnCollectCancelResp));
        ProtocolManager.instance.AddProtocolListent(CommandCode.CROSS_FIGHT_RESULT_RESP, new EventListener(OnCrossFghtResultResp));
        ProtocolManager.instance.AddProtocolListent(CommandCode.RELIVE_CD_RESP, new EventListener(OnCrossCDRelive));
        ProtocolManager.instance.AddProtocolListent(CommandCode.RED_ENVELOPE_INFO_RESP, new EventListener(NewMoneyCom));
        ProtocolManager.instance.AddProtocolListent(CommandCode.CROSS_FIGHT_RANK_RESP, new EventListener(OnGetRankResp));
    }

    //进入地图
    private void LoadScene(params object[] args)
    {
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == 10)     //进入跨服场景
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel(
                "UI/Prefab/Dungeons/CrossBattleScene", true);
        }
        else
        {
            // The panel is closed only if it is currently open, so leaving an ordinary map does
            // not touch a panel that does not exist.
            if (ManagerTemplate<UIManager>.instance.getPanel(
                "UI/Prefab/Dungeons/CrossBattleScene") != null)
            {
                ManagerTemplate<UIManager>.instance.CloseUIPanel(
                    "UI/Prefab/Dungeons/CrossBattleScene", true);
            }
        }
        // This flag is cleared on every scene load, whatever the scene type.
        ManagerTemplate<ItemManager>.instance.isFirst_newgoods = false;
    }
    static Action _actionEnterBattle;
    private Config.SceneTemplate curSceneTemplate;
    /// <summary>
    /// Serves both as the reach passed to InSight and as the rectangle size passed to
    /// GetRectRandomWalkablePos. The walk target therefore falls inside the range that counts as
    /// reachable.
    /// </summary>
    int maxDistance = 1;

    //符神选择
    public Config.GodEquipData ChoiceRareWear;
    //神兵洗练
    public Config.RefreshGodWeaponDataCfg ChoiceRareWeaponRefresh;

    public bool isNeighboodCom;  //是否可以洗练
    //神兵修炼
    public Config.PraticeGodWeaponDataCfg ChoiceRareWeaponPra;

    public bool isNeedHodeRole;//隐藏主角

	/// <summary>
	/// There is no result-code check here, so the payload is stored whatever the outcome.
	/// </summary>
	private void OnCrossCDRelive (params object[] args)
    {
        nReliveCdResp = args[1] as ReliveCdResp;
    }

    private void OnCrossFghtResultResp (params object[] args)
    {
        if ((ResultNo)args [0] != ResultNo.Result_OK) {
            return;
        }

        // The result is stored before the panel check, so it stays available in this field even
        // when the panel is not open to show it.
        nCrossFightResultResp = args [1] as CrossFightResultResp;

        CrossBattleScene panel = (CrossBattleScene)ManagerTemplate<UIManager>.instance.getPanel ("UI/Prefab/Dungeons/CrossBattleScene");

        if (panel == null)
            return;

        panel.UpdateWinPlane ();
    }

    private void OnCollectCancelResp(params object[] args)
    {
        if ((ResultNo)args[0] != ResultNo.Result_OK) {
            return;
        }
        // Both flags are cleared before CANCEL_COLLECT is dispatched, so listeners see collecting
        // as already stopped.
        ManagerTemplate<PlayerManager>.instance.isCollect = false;
        ManagerTemplate<PlayerManager>.instance.isAutoCollect = false;
        nmapCollectCancelResp = args[1] as MapCollectCancelResp;
        //停止采集状态
        //清空CollectingStateView界面
        EventManager.instance.DispatchEvent(this, "CANCEL_COLLECT");
    }

    private void OnCollectResp(params object[] args)
    {
        if ((ResultNo)args[0] != ResultNo.Result_OK) {
            // Undoes the isCollect = true that ClickStone sets as soon as it sends the request.
            ManagerTemplate<PlayerManager>.instance.isCollect = false;
            return;
        }
        ManagerTemplate<PlayerManager>.instance.isCollect = true;
        nMapCollectResp = args[1] as MapCollectResp;
        GameObject CollectingState = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/CrossChestPanel");
        // The countdown panel is moved under the player view's parent and given the player's local
        // position, so it appears at the player.
        CollectingState.gameObject.transform.parent = ManagerTemplate<PlayerManager>.instance.playerView.transform.parent;
        CollectingState.gameObject.transform.localPosition = ManagerTemplate<PlayerManager>.instance.playerView.transform.localPosition;
        // The chain goes from collect id to map flag, and from the flag's config id to the collect
        // config, which supplies the label text and the icon.
        FlagInfo nStoneInfo = ManagerTemplate<MapFlagManager>.instance.GetFlagInfoById(nMapCollectResp.collect_id);
        Config.Collect nStoneCollect = ManagerTemplate<MapSceneManager>.instance.GetCollect(nStoneInfo.flag_cfg_id);
        // A config text of "0" means no label and becomes an empty string.
        string labelText = ("0".Equals(nStoneCollect.text)) ? string.Empty : nStoneCollect.text;
        CollectingStateView collectingStateView = CollectingState.GetComponent<CollectingStateView>();
        collectingStateView.StartCountTime(nMapCollectResp.time, labelText, nStoneCollect.icon, nStoneInfo.flag_cfg_id, CollectingStateView.TriggerEventType.endCollecting);
    }

    private void OnFightSceneStateResp(params object[] args)
    {
        if ((ResultNo)args[0] != ResultNo.Result_OK) {
            return;
        }
        nCrossSceneStateResp = args[1] as CrossFightSceneStateResp;
    }

    private void OnFightSceneHonorResp(params object[] args)
    {
        if ((ResultNo)args[0] != ResultNo.Result_OK) {
            return;
        }
        nCrossSceneHonorResp = args[1] as CrossFightSceneHonorResp;
        CrossBattleScene panel = (CrossBattleScene)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Dungeons/CrossBattleScene");

        if (panel == null)
        {
            return;
        }
        panel.UpdateDatePlane();
    }

    private void OnFightMyInfoResp(params object[] args)
    {
        if ((ResultNo)args[0] != ResultNo.Result_OK) {
            return;
        }
        nCrossMyInfoResp = args[1] as CrossFightMyInfoResp;
        // The event is dispatched after the field is set, so listeners can read nCrossMyInfoResp
        // straight away.
        EventManager.instance.DispatchEvent(EventManager.instance, "ENTER_CROSS_FIGHT_SCENE");
    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CROSS_FIGHT_STATE_RESP, new EventListener(OnGetBattleState));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CROSS_FIGHT_REGISTER_RESP, new EventListener(StartLineResp));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CORSS_FIGHT_REGISTER_CD_RESP, new EventListener(BattleCdResp));
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_PREPARED", new EventListener(LoadScene));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CROSS_FIGHT_SCENE_STATE_RESP, new EventListener(OnFightSceneStateResp));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CROSS_FIGHT_SCENE_HONOR_RESP, new EventListener(OnFightSceneHonorResp));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CROSS_FIGHT_MY_INFO_RESP, new EventListener(OnFightMyInfoResp));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_COLLECT_RESP, new EventListener(OnCollectResp));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_COLLECT_CANCEL_RESP, new EventListener(OnCollectCancelResp));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CROSS_FIGHT_RESULT_RESP, new EventListener(OnCrossFghtResultResp));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.RELIVE_CD_RESP, new EventListener(OnCrossCDRelive));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.RED_ENVELOPE_INFO_RESP, new EventListener(NewMoneyCom));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CROSS_FIGHT_RANK_RESP, new EventListener(OnGetRankResp));
    }
    /// <summary>
    /// 获取时装数据
    /// </summary>
    public Config.FashionData GetFashionDataById(int id)
    {
        if (nDataFashionTbl == null)
        {
            nDataFashionTbl = ConfigDataManage.getInstance().DataFashionTbl;
		}
		if (nDataFashionTbl == null) {
			return null;
		}
        for (int i = 0; i < nDataFashionTbl.data.Count; i++)
        {
            if (nDataFashionTbl.data [i].id == id) {
                return nDataFashionTbl.data [i];
            }
        }
        return null;
    }

    private void OnStopPathGuide(params object[] args)
    {
        // The listener removes itself first, so each walk triggers at most one retry.
        EventManager.instance.RemoveEventListener(EventManager.instance, "ARRIVED_POSITION", new EventListener(OnStopPathGuide));

        if (mCurStoneNpc == null)
        {
            return;
        }

        // If the player still cannot reach the stone on arrival, the method stops quietly and does
        // not start another walk.
        if (!ManagerTemplate<MapSceneManager>.instance.InSight(mCurStoneNpc.gameObject.transform.position, maxDistance))
            return;

        ClickStone(mCurStoneNpc);

    }
    public void ClickStone(StoneNpc sn)
    {
        // A click is ignored while the collecting countdown panel is open.
        if (ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Dungeons/CrossChestPanel") != null)
        {
            return;
        }


        // If there is no map info for the current map, the method returns before mCurStoneNpc is
        // replaced.
        curSceneTemplate = ManagerTemplate<MapSceneManager>.instance.getMapInfo(MapSceneManager.curMapID);
        if (curSceneTemplate == null)
        {
            return;
        }

        mCurStoneNpc = sn;

        // This grid node is used only by the out-of-reach branch below, as the centre for choosing
        // where to stand.
        Vector2 mCurStoneNpcPos = MapSceneManager.PathGrid.GetNode(mCurStoneNpc.gameObject.transform.position);
        if (ManagerTemplate<MapSceneManager>.instance.InSight(mCurStoneNpc.gameObject.transform.position, maxDistance))
        {
            // Turns the player to face the stone before anything else is checked.
            Vector3 direct = mCurStoneNpc.gameObject.transform.position - ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.transform.position;
            PlayerManager.PlayerView.AniControl.changeDirectionStatus(direct.x, direct.y);

            if (curSceneTemplate.sceneType == 10)      //跨服战判断采集上限
            {
                // Takes the config for the current battle type and compares its carry limit with
                // the ore already carried. For example, a limit of 5 with 5 stones carried blocks
                // the click, while 4 stones carried lets it continue.
                CrossServiceBattleConfig cfg = GetCfgByID(ManagerTemplate<CrossServiceBattleManager>.instance.nCrossSceneStateResp.type);
                if (cfg.mineCarryLimit <= nCrossMyInfoResp.stone)
                {
                    TipsManager.ShowTip("携带矿石已达上限，无法继续采集");
                    return;
                }
            }
            Collect collect = ManagerTemplate<MapSceneManager>.instance.GetCollect(mCurStoneNpc.FlagData.flag_cfg_id);
            if (collect != null)
            {
                // Checks each currency cost in order; the first shortfall shows a tip and ends the
                // click. Nothing is deducted here.
                for (int i = 0; i < collect.costCur.Count; i++)
                {
                    if (ManagerTemplate<PlayerManager>.instance.
                        GetPlayerMoney(collect.costCur[i].cur) < collect.costCur[i].num)
                    {
                        TipsManager.ShowTip(collect.costCur[i].cur + " 不足");
                        return;
                    }
                }
                // Goods costs are checked the same way, using the item count and the goods name
                // for the tip.
                for (int i = 0; i < collect.costGoods.Count; i++)
                {
                    if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(collect.costGoods[i].type) < collect.costGoods[i].num)
                    {
                        TipsManager.ShowTip(
                            ManagerTemplate<ItemManager>.instance.GetGoodsCfg(collect.costGoods[i].type).goodsName + " 不足");
                        return;
                    }
                }
            }

            if (curSceneTemplate.sceneType == ConfigGroup.SCENE_TYPE_MINE)
            {
                // The remaining attempts are max_times minus times. For example, 3 − 3 = 0 blocks
                // the click with tip 2794.
                if (ManagerTemplate<DungeonsManager>.instance.timesResp.max_times
                    - ManagerTemplate<DungeonsManager>.instance.timesResp.times
                    <= 0)
                {
                    TipsManager.ShowTip(2794);
                    return;
                }
            }
               
            if (ManagerTemplate<DungeonsManager>.instance.IsAtDungeon == false)
            {
                FightManager.CleanAutoATKState();
            }

            // The request is sent only if no collection is in progress. isCollect is then set to
            // true at once, whichever way this check goes, and OnCollectResp clears it again if
            // the server refuses.
            if (ManagerTemplate<PlayerManager>.instance.isCollect == false)
            {
                MapCollectReq req = new MapCollectReq();
                req.collect_id = mCurStoneNpc.getID();
                ProtocolManager.instance.SendMessage(CommandCode.MAP_COLLECT_REQ, req);
            } ManagerTemplate<PlayerManager>.instance.isCollect = true;
        }
        else
        {
            // When the stone is out of reach, the player walks to a random walkable cell within
            // maxDistance of the stone's node. The ARRIVED_POSITION listener then retries through
            // OnStopPathGuide.
            Vector2 resultCollectPos = ChoseCollectPosition(mCurStoneNpcPos);
            ManagerTemplate<PathGuideManager>.instance.MoveToPosition((int)resultCollectPos.x, (int)resultCollectPos.y);
            EventManager.instance.AddEventListener(EventManager.instance, "ARRIVED_POSITION", new EventListener(OnStopPathGuide));
        }

    }

    private Vector2 ChoseCollectPosition(Vector2 pos)
    {
        return MapSceneManager.PathGrid.GetRectRandomWalkablePos(pos, maxDistance, pos);
    }

    /// <summary>
    /// Matches on the battleType field, not on a row id. Returns the first match, or null.
    /// </summary>
    public CrossServiceBattleConfig GetCfgByID(int id)
    {
        for (int i = 0; i < nCSBattleCfg.data.Count; i++)
        {
            if (nCSBattleCfg.data[i].battleType == id) 
            {
                return nCSBattleCfg.data[i];
            }
        }
        return null;
    }

    public string WaitTimeForBattle (CrossFightRegisterResp resp)
    {
        string text = string.Empty;
        CrossServiceBattleConfig cfg = GetCfgByID(resp.id);
        // The elapsed seconds since resp.time are put into whole-minute buckets using integer
        // division. For example, 45 s gives "<1分钟", 250 s gives 4 and "<4分钟", and 700 s gives 11
        // and "10分钟". A negative value, meaning resp.time is in the future, also gives "<1分钟".
        long sec =  ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - resp.time;
        string sec2 = string.Empty;
        if (sec >= 0) {
            if (sec/60 < 1)
                sec2 = "<1分钟";
            else if (sec/60 < 10)
                sec2 = "<" + (sec/60).ToString() + "分钟"; 
            else
                sec2 = "10分钟";
        } else {
            sec2 = "<1分钟";
        }
        // The bracketed colour markup highlights the battle name, the queue position and the
        // estimated time in yellow.
        text = "你正在进入【[ffff00]" + cfg.battleName + "[-]】,请稍后\n队列位置:[ffff00]" + resp.index + "[-]\n预计时间:[ffff00]" + sec2 + "[-]";
        return text;
    }

    /// <summary>
    /// A row is returned only when both id and lv match; otherwise the method returns null.
    /// </summary>
    public Config.GodEquipData GetCfgByIDandLV(int id,int lv)
    {
        if (nRareWearDataTbl != null) {
            for (int i = 0; i < nRareWearDataTbl.data.Count; i++) {
                if (nRareWearDataTbl.data[i].id == id && nRareWearDataTbl.data[i].lv == lv) {
                    return nRareWearDataTbl.data[i];
                }
            }
        }
        return null;
    }

    public bool ShowRedPointForLoard(GodArmorInfo resp,Config.GodEquipData cfg)
    {
        bool isRedPoint = false;
        // The red point needs the item to be active (active_status 1), below its max level, and
        // the player's god_armor to cover the first cost entry. Only the first entry is checked.
        // For example, lv 3 of 10 with a cost of 200 and a balance of 250 gives true.
        if (cfg != null && resp != null && resp.active_status == 1 && resp.lv < resp.max_lv)
        {
            if (cfg.costCurrencys.Count > 0)
            {
                isRedPoint = PlayerManager.me.god_armor >= cfg.costCurrencys[0].num;
            }
        }
        return isRedPoint;
    }

    private void OnGetRankResp (params object[] args)
    {
        // There is no result-code check here; a payload that does not cast to CrossFightRankResp
        // stops the method.
        crossFightRankResp = args [1] as CrossFightRankResp;
        if (crossFightRankResp == null) {
            return;
        }
        CrossBattleScene panel = (CrossBattleScene)ManagerTemplate<UIManager>.instance.getPanel ("UI/Prefab/Dungeons/CrossBattleScene");
        if (panel == null) return;      
            panel.killRank.CreateCrossBattleKillRankInfo ();
    }

	//抢红包
	private void NewMoneyCom(params object[] args)
	{
		if ((ResultNo)args[0] != ResultNo.Result_OK)
		{
			return;
		}
		nMoneyRespList = args[1] as RedEnvelopeInfoResp;
		if (nMoneyRespList == null) {
			return;
		}
        // The response is stored even while the newbie guide is showing; only the opening of the
        // money panel is skipped.
        if (ManagerTemplate<NewbieGuideManager>.instance.nIsShow)
        {
            return;
        }
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/MainPanel/MoneyPanel");
	}

    /// <summary>
    /// 跨服战状态
    /// </summary>
    private void OnGetBattleState(params object[] args)
    {
        if ((ResultNo)args[0] != ResultNo.Result_OK)
        {
            return;
        }
        CrossFightStateResp resp = args[1] as CrossFightStateResp;

        // The prompt appears only when the battle goes from closed to open. There must be a
        // previous state whose is_open is not 1, the new is_open must be 1, and function 74 must
        // be owned. The first state received after start-up never prompts, because the previous
        // state is still null.
        if ((nBattleStateResp != null )
            && (nBattleStateResp.is_open != 1) && (resp != null && resp.is_open == 1)
            && ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(74))
        {
            GameObject panelObj = ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.COMMON_TIP_PANEL, true, string.Empty, 0, null, 100, true);
            if (panelObj == null)
            {
                return;
            }
            TipPanel panel = panelObj.GetComponent<TipPanel>();
            panel.SetTips(ColorConst.colorStringA + "跨服战已开启，是否参与？");
            // OK closes the tip and then opens the activity panel with the argument "4".
            panel.OnClickedOK = () =>
            {

                ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.COMMON_TIP_PANEL, true);

                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/ExcitingActPanel", true, "4");
            };
        }
        // Must come after the comparison above, because that comparison reads the previous state.
        nBattleStateResp = resp;

        EventManager.instance.DispatchEvent(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT");

        // The red point is recalculated on every state update, whether or not the state changed.
        UpdateCrossBattleRedPoint();
        if (KuafuPanel.Instance() == null)
        {
            return;
        }
        KuafuPanel.Instance().CheckIsOpen();
    }

    /// <summary>
    /// 更新跨服战红点
    /// </summary>
    public bool UpdateCrossBattleRedPoint()
    {
        // Writes 1 or 0 to the red point and returns the same result as a bool.
        if (IsOpenCrossBattle())
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("CROSS_SERVICE_BATTLE_AVAILABLE", 1);
            return true;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("CROSS_SERVICE_BATTLE_AVAILABLE", 0);
        return false;
    }
    //是否开启跨服战玩法
    public bool IsOpenCrossBattle(bool isWeek = false)
    {
        // Three conditions are combined: function 74 is owned, daily activity 4 is currently in
        // its open time, and the player's level reaches the function's opening level. With isWeek
        // set, the time condition is dropped. A missing activity config gives false.
        bool isRedOpen = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(74);
        Config.CfgDailyActivity config = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(4);
        if (config == null) return false;
        bool isTimeOpen = false;
        ExctingPanel.GetActivityOpenTime(config, ref isTimeOpen);
        int kuafuOpenLv = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv(74);
        bool isLvOpen = PlayerManager.me.lv >= kuafuOpenLv;
        return (isWeek) ? (isRedOpen && isLvOpen) : (isRedOpen && isTimeOpen && isLvOpen);
    }

    private void StartLineResp(params object[] args)
    {
        if ((ResultNo)args[0] != ResultNo.Result_OK)
        {
            return;
        }
        nBattleRegisterResp = args[1] as CrossFightRegisterResp;
        // Only state 2 opens the waiting panel and resets its timer; responses with any other
        // state are stored and nothing more.
        if(nBattleRegisterResp.state != 2)
            return;
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarPanel", true, "csb", 0, null, 100, true);
        CampWarWaitPanel.ReSetTime();
    }

    private void BattleCdResp(params object[] args)
    {
        if ((ResultNo)args[0] != ResultNo.Result_OK)
        {
            return;
        }
        nBattleCdResp = args[1] as CorssFightRegisterCdResp;
        // The remaining cooldown is the server's end time minus the current server time. For
        // example, 1000 − 940 = 60 seconds.
        KuaFuCD.Instance().SetTaoPaoMaxCD(nBattleCdResp.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
    }
    
    //专门处理神兵激活表
    public Config.ActiveGodWeaponDataCfg GetActiveRareWeaponCfg(int id)
    {
        if (nActiveRareWeaponCfgTbl != null) {
            for (int i = 0; i < nActiveRareWeaponCfgTbl.data.Count; i++) {
                if (nActiveRareWeaponCfgTbl.data[i].id == id) {
                    return nActiveRareWeaponCfgTbl.data[i];
                }
            }
        }
        return null;
    }
    //专门处理神兵修炼表
    public Config.PraticeGodWeaponDataCfg GetPraticeRareWeaponCfg(int id,int lv)
    {
        if (nPraticeRareWeaponCfgTbl != null) {
            for (int i = 0; i < nPraticeRareWeaponCfgTbl.data.Count; i++) {
                if (nPraticeRareWeaponCfgTbl.data[i].id == id && nPraticeRareWeaponCfgTbl.data[i].lv == lv) {
                    return nPraticeRareWeaponCfgTbl.data[i];
                }
            }
        }
        return null;
    }

    //神兵共有多少等级
    public int GetTotleRareWeaopon(int id)
    {
        // Counts the rows for this id, skipping level 0. For example, rows for levels 0 to 5 give
        // 5.
        int index = 0;
        if (nPraticeRareWeaponCfgTbl != null)
        {
            for (int i = 0; i < nPraticeRareWeaponCfgTbl.data.Count; i++)
            {
                if (nPraticeRareWeaponCfgTbl.data[i].id == id && nPraticeRareWeaponCfgTbl.data[i].lv != 0)
                {
                    index = index + 1;
                }
            }
        }
        return index;
    }
    //专门处理神兵属性洗练表
    public Config.RefreshGodWeaponDataCfg GetRefreshRareWeaponCfg(int id) 
    {
        // Returns the first row whose id matches, or null if none matches or the table is missing.
        if (nRefreshRareWeaponCfgTbl != null) {
            for (int i = 0; i < nRefreshRareWeaponCfgTbl.data.Count; i++) {
                if (nRefreshRareWeaponCfgTbl.data[i].id == id) {
                    return nRefreshRareWeaponCfgTbl.data[i];
                }
            }
        }
        return null;
    }

    public StoneNpc GetCurStoneNpc()
    {
        return mCurStoneNpc;
    }
}
