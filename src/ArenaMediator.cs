/*
 * Connects the arena panel and the reward panel to proxy notifications and to ArenaManager events.
 * Each handler first checks that its panel is open and does nothing otherwise. Starting a
 * challenge stores the target and sends a challenge request back through ArenaCommand. A
 * challenge-reward notification shows any pending history-top reward, asks for the history-top
 * award and redraws the rank page. Listeners added in OnRegister are removed in OnRemove, and a
 * player-property watch turns cross fight point changes into a local UPDATE_PLAYER_INFO event.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using UnityEngine;
using NetProtocol;
public class ArenaMediator : Mediator
{
    public new static string NAME = "ArenaMediator";
    /// <summary>
    /// Both panels are looked up through UIManager.getPanel by prefab path on every read, so they
    /// are null whenever the panel is not open or is not of the cast type.
    /// </summary>
    ArenaView _UI
    {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Arena/ArenaPanel") as ArenaView; }
    }

    ArenaRewardPanel _rewardUI
    {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Arena/ArenaRewardPanel") as ArenaRewardPanel; }
    }

    public ArenaMediator(object data)
        : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> interests = new List<string>();
        interests.Add(ArenaProxy.ARENA_REF_PANEL);
        interests.Add(ArenaProxy.ARENA_REF_REWARD_PANEL);
        interests.Add(ArenaProxy.ARENA_START_CHALLENGE);
        interests.Add(ArenaProxy.ARENA_SKIP_CHALLENGE);
        interests.Add(ArenaProxy.ARENA_GET_CHALLENGE_REWARD);
        interests.Add(ArenaProxy.ARENA_NEED_BUY_VIP);
        interests.Add(ArenaProxy.ARENA_NEED_BUY_CHANCE);
        interests.Add(ArenaProxy.ARENA_NEED_UP_VIP);
        interests.Add(ArenaProxy.ARENA_RANK_REWARD_TIME_UPDATE);
        return interests;
    }

    /// <summary>
    /// Dispatches on notification.Name; ARENA_NEED_BUY_VIP and ARENA_NEED_UP_VIP both end in
    /// OnNeedUpVIP and show the upgrade-VIP prompt.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case ArenaProxy.ARENA_REF_PANEL:                //更新主界面数据
                OnRefPanel();
                break;
            case ArenaProxy.ARENA_REF_REWARD_PANEL:         //更新奖励界面数据
                OnRefRewardPanel();
                break;
            case ArenaProxy.ARENA_START_CHALLENGE:
                // The body is cast directly, so this notification must carry a ClashFightList; it
                // is kept in curFightTargetInfo and also passed on.
                curFightTargetInfo = (ClashFightList)notification.Body;
                OnStartChallengeRank(curFightTargetInfo);
                break;
            case ArenaProxy.ARENA_SKIP_CHALLENGE:
                OnSkipChallenge();
                break;
            case ArenaProxy.ARENA_GET_CHALLENGE_REWARD:     //战斗获得奖励界面
                OnGetChallengeReward();
                break;
            case ArenaProxy.ARENA_NEED_BUY_VIP:
                OnNeedUpVIP();
                break;
            case ArenaProxy.ARENA_NEED_BUY_CHANCE:
                OnNeedBuyChance();
                break;
            case ArenaProxy.ARENA_NEED_UP_VIP:          //达到限制次数需要成为VIP
                OnNeedUpVIP();
                break;
            case ArenaProxy.ARENA_RANK_REWARD_TIME_UPDATE:
                // The body must be a boxed int; the handler ignores the value and only refreshes
                // the rank hint and the reward list.
                OnRankRewardTimeUpdate((int)notification.Body);
                break;
        }
    }

    /// <summary>
    /// Consumes maxRankRewardResp once: if it is set, the history-top panel opens with it and the
    /// field is cleared so a later call cannot show it again; if it is null, nothing opens.
    /// </summary>
    void OnGetMaxRankRewardBack()
    {
        if (ManagerTemplate<ArenaManager>.instance.maxRankRewardResp == null)
        {
            return;
        }
        GameObject histoyRankObj = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Arena/HistoryTopPanel", false, string.Empty, 0, null);
        HistoryTopView script = histoyRankObj.GetComponent<HistoryTopView>();
        script.SetData(ManagerTemplate<ArenaManager>.instance.maxRankRewardResp);
        ManagerTemplate<ArenaManager>.instance.maxRankRewardResp = null;
    }

    /// <summary>
    /// 竞技场排名领奖时间更新，更新排名显示。
    /// </summary>
    /// <param name="t">需要倒计时下毫秒数。</param>
    void OnRankRewardTimeUpdate(int t)
    {
        // Either panel may be closed, so each one is refreshed independently.
        if(_UI != null)
        {
            _UI.pageRank.UpdateGetRankHint();
        }
        if (_rewardUI != null)
        {
            _rewardUI.rewardlist.Fill(ManagerTemplate<ArenaManager>.instance.ArenaRewardCfgList);
        }
    }

    //需要达到VIP条件
    void OnNeedBuyVIP()
    {
        if (_UI != null)
        {
            _UI.pageRank.ShowBuyVip();
        }
    }
    //需要继续独立挑战次数
    void OnNeedBuyChance()
    {
        if (_UI != null)
        {
            _UI.pageRank.ShowBuyChance();
        }
    }
    //挑战次数达到上限
    void OnNeedUpVIP()
    {
        if (_UI != null)
        {
            _UI.pageRank.ShowUpVip();
        }
    }
        
    /// <summary>
    /// Order with the main panel open: show the pending history-top reward, send
    /// GET_HISTORY_TOP_AWARD to the command, then redraw from cached ArenaManager data.
    /// </summary>
    void OnGetChallengeReward()
    {
        if (_UI != null)
        {
            _ShowHistoryTopRewards();
            SendNotification(ArenaCommand.NAME, null, ArenaProxy.GET_HISTORY_TOP_AWARD);
            RefPanelData();
        }
    }

    void _ShowHistoryTopRewards()
    {
        OnGetMaxRankRewardBack();
    }

    void OnRefPanel()
    {
        if(_UI != null)
        {
            // Only requests arena info; drawing is left to RefPanelData, which runs when
            // ARENA_GET_FULL_CLASH_INFO is raised.
            ManagerTemplate<ArenaManager>.instance.ReqArenaInfo();
        }
    }

    void OnRefRewardPanel()
    {
        if (_rewardUI != null)
        {
            // Build receives the number of reward config entries, e.g. 20 entries gives Build(20);
            // the same list is later passed to Fill on a time update.
            int nMaxRankNum = ManagerTemplate<ArenaManager>.instance.ArenaRewardCfgList.Count;
            _rewardUI.rewardlist.Build(nMaxRankNum);
        }
    }

    void RefPanelData()
    {
        if(_UI != null)
        {
            _UI.btnClose.gameObject.SetActive(true);
            _UI.pageRank.gameObject.SetActive(true);
            // Draws rank and target snapshots from cached data, then requests detailed target
            // data, which _OnGetFigthTargetInfo applies when ARENA_GET_FIGHT_TARGET_INFO is
            // raised.
            _UI.pageRank.UpdatePageRank(ManagerTemplate<ArenaManager>.instance.ArenaInfo);
            _UI.pageRank.UpdateTargetSnapshot(ManagerTemplate<ArenaManager>.instance.ArenaFightList);
            ManagerTemplate<ArenaManager>.instance.FetchFightTargetInfo();
        }
    }

    void OnStartChallengeRank(ClashFightList fightinfo)
    {
        if (_UI != null)
        {
            _UI.StartPVP();
            tempFightInfo = fightinfo; 
            ArenaFightReq fightMsg = new ArenaFightReq();
            //告诉服务器本地的战斗属性解析完毕，可以开始发服务器消息，然后进行相关的操作了。

            fightMsg.defenseRank = tempFightInfo.rank;
            fightMsg.defense_id = tempFightInfo.player_id;

            // Goes out through ArenaCommand with type ARENA_REQ_CHALLENGE, which hands fightMsg to
            // ArenaProxy.OnReqChallenge.
            SendNotification(ArenaCommand.NAME, fightMsg, ArenaProxy.ARENA_REQ_CHALLENGE);
        }
    }

    void OnSkipChallenge()
    {
        if (_UI != null)
        {
            _UI.SkipPVP();
        }
    }

    public override void OnRegister()
    {
        // OnRemove must remove these three listeners with the same targets and delegates; if they
        // stay, callbacks keep reaching this mediator after it is removed.
        EventManager.instance.AddEventListener(ManagerTemplate<ArenaManager>.instance, ArenaManager.ARENA_GET_FIGHT_TARGET_INFO, _OnGetFigthTargetInfo);
        EventManager.instance.AddEventListener(ManagerTemplate<ArenaManager>.instance, ArenaManager.ARENA_GET_FULL_CLASH_INFO, _OnGetFullClashInfo);
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);

        // PlayerManager is asked to raise UPDATE_PLAYER_INFO on this mediator when
        // cross_fight_point changes, and that event reaches _OnPlayerInfoUpdate.
        GameEventNeedNotify eventNotify = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        eventNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.cross_fight_point);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(eventNotify);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<ArenaManager>.instance, ArenaManager.ARENA_GET_FIGHT_TARGET_INFO, _OnGetFigthTargetInfo);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ArenaManager>.instance, ArenaManager.ARENA_GET_FULL_CLASH_INFO, _OnGetFullClashInfo);
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
    }

    void _OnPlayerInfoUpdate(params object[] args)
    {
        if (_UI != null && _UI.pageRank != null)
        {
            _UI.pageRank.UpdatePlayerInfo();
        }
    }

    void _OnGetFullClashInfo(params object[] args)
    {
        if (_UI != null)
        {
            RefPanelData();
        }
    }

    void _OnGetFigthTargetInfo(params object[] args)
    {
        if (_UI != null)
        {
            // For each visible snapshot that has fight info, finds the detailed entry whose id
            // equals the snapshot's player_id; a snapshot with no match keeps its current display.
            foreach (ArenaPlayerSnapshot aps in _UI.pageRank.playerSnapshotlist)
            {
                if (aps != null && aps.gameObject.activeInHierarchy && aps.BaseFightInfo != null)
                {
                    int targetInfoIndex = ManagerTemplate<ArenaManager>.instance.FightTargetInfoList.FindIndex(delegate(PlayerAllInfo e)
                    {
                        return (e.id == aps.BaseFightInfo.player_id) ? true : false;
                    });
                    if (targetInfoIndex != -1)
                    {
                        aps.UpdatePlayerSnapshot(ManagerTemplate<ArenaManager>.instance.FightTargetInfoList[targetInfoIndex]);
                    }
                }
            }
        }
    }

    PlayerAllInfo tempTargetInfo = null;   //目标详细属性
    ClashFightList tempFightInfo = null;  //临时存储之前发送的战斗消息体，以便于在收到服务器端的消息回应的时候通知服务器端下发好的战斗奖励
    int fightResult = 0; //通信协议格式 0代表负 1代表胜 （经过发协议沟通后）

    /// <summary>
    /// Overwritten by the body of each ARENA_START_CHALLENGE notification.
    /// </summary>
    ClashFightList curFightTargetInfo = null;
}
