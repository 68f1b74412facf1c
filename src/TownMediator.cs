/*
 * Bridges game-wide signals to the town scene's main HUD. The constructor finds the TownUI
 * component on the current TownScene and hands it to UIManager. Two channels then feed that HUD.
 * PureMVC notifications named in ListNotificationInterests go through HandleNotification, which
 * casts each body and calls a small handler. Event-bus and network-protocol listeners are added in
 * OnRegister and removed in OnRemove. Most handlers do nothing when no TownUI was found, and the
 * ping handler also refreshes the clock label that the per-minute event drives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;


/// <summary>
/// Mediator holding the town HUD reference; every handler reaches the screen only through the
/// TownUI cached at construction.
/// </summary>
public class TownMediator : PureMVC.Patterns.Mediator
{
    /// <summary>
    /// Ping thresholds in milliseconds: at or below 10 is green with a "&lt; 10" label, 10 to 99
    /// green with the exact value, 100 to 999 yellow, 1000 and above red with a "&gt; 1000" label.
    /// </summary>
    private const int PING_SMOOTH = 10;
    private const int PING_NORMAL = 100;
    private const int PING_DIFFICULT = 1000;

    /// <summary>
    /// Registration name handed to the PureMVC base constructor, so lookups and removal of this
    /// mediator use this string.
    /// </summary>
    public static string NAME = "TownMediator";
    private TownScene _scene;
    private TownUI _UI;

    /// <summary>
    /// Must be constructed while the active scene is a TownScene; otherwise it throws before any
    /// field is set, so a half-built mediator is never registered.
    /// </summary>
    public TownMediator() : base(NAME)
    {
        if (Scene.Instance == null)
            throw new UnityException("App Error: Not exist Scene's instance.");

        if (!(Scene.Instance is TownScene))
            throw new UnityException("App Error: Scene instance is not a TownScene.");

        _scene = Scene.Instance as TownScene;
        // The TownUI is read from the scene's birthPos object; if that object carries no TownUI,
        // _UI stays null and the null-guarded handlers below become no-ops.
        _UI = _scene.birthPos.GetComponent<TownUI>();
        if (_UI != null)
        {
            // Passes the found HUD to UIManager, and only when one exists.
            UIManager.instance.GetMainUI(_UI);
        }
    }

    /// <summary>
    /// PureMVC delivers to HandleNotification only the notification names returned here, so a new
    /// case in the switch also needs its name added to this list.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> _tmpList = new List<string>();
        _tmpList.Add(NotifyType.TOWN_PLAYER_INFO_UPDATE);
        _tmpList.Add(NotifyType.TOWN_UPDATE_PLAYER_LV);
        _tmpList.Add(NotifyType.TOWN_SKILL_ICON_UPDATE);
        _tmpList.Add(NotifyType.TOWN_MAP_NAME_UPDATE);
        _tmpList.Add(NotifyType.PKMODE_REFLESH_ICON);
        _tmpList.Add(NotifyType.PKMODE_SHOW_COUNTER);
        _tmpList.Add(NotifyType.TOWN_BUFF_UPDATE);

        _tmpList.Add(NotifyType.TOWN_SET_MAIN_UI_STYLE);
        _tmpList.Add(NotifyType.TOWN_OPEN_POTION_STORAGE);
        _tmpList.Add(NotifyType.TOWN_SELECT_USE_POTION);
        _tmpList.Add(NotifyType.TOWN_SHOW_BUFF_DES);
        _tmpList.Add(NotifyType.TOWN_HIDE_BUFF_DES);
        _tmpList.Add(NotifyType.TOWN_FUN_OPEN_GUILD);

        _tmpList.Add(NotifyType.TOWN_SHOW_PLAYER_INTERACTION);
        _tmpList.Add(NotifyType.TOWN_SHOW_ENDLESS_TIPS);
        _tmpList.Add(NotifyType.UPDATE_MAP_CHEST_VIEW);
        _tmpList.Add(NotifyType.UPDATE_EXP_FIND_VIEW);
        _tmpList.Add(NotifyType.ShowSwipeTips);

        _tmpList.Add(NotifyType.REQASSIST);
        _tmpList.Add(NotifyType.HURTED_TIPS);
        _tmpList.Add(NotifyType.GUILD_QUIT);
        _tmpList.Add(NotifyType.RANDOW_ESCORT);
        _tmpList.Add(NotifyType.CHAT_GROUP_SHOW);
        _tmpList.Add(NotifyType.CHECK_AND_SHOW_ACHIEVEMENT_TIPS);
        _tmpList.Add(NotifyType.PING_STATUS_CHANGE);

        _tmpList.Add(NotifyType.SHOWN_ARENA_PANEL);

        return _tmpList;
    }

    /// <summary>
    /// Dispatches by notification name and casts Body to the type each case expects; a body of
    /// another type throws an InvalidCastException at the cast, while a null body only passes where
    /// the target is a reference type.
    /// </summary>
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {

            case NotifyType.GUILD_QUIT:
                // Passing null to the params method gives it a null array, which takes its
                // fallback branch and calls ActiveShowTaskInfo(true) on the task shortcut panel.
                ActiveShowTaskInfo(null);
                break;


            case NotifyType.TOWN_PLAYER_INFO_UPDATE:
                {
                    OnPlayerInfoUpdate();
                }
                break;
            // Level changes and skill icon changes share one handler, since both end in refreshing
            // the action button icons.
            case NotifyType.TOWN_UPDATE_PLAYER_LV:
            case NotifyType.TOWN_SKILL_ICON_UPDATE:
                {
                    OnSkillIconUpdate();
                }
                break;
            case NotifyType.TOWN_MAP_NAME_UPDATE:
                {
                    OnMapNameUpdate();
                }
                break;
            case NotifyType.PKMODE_REFLESH_ICON:
                {
                    OnRefleshPKModeIcon();
                }
                break;
            case NotifyType.PKMODE_SHOW_COUNTER:
                {
                    OnPKModeIconShowCounter();
                }
                break;
            case NotifyType.TOWN_SET_MAIN_UI_STYLE:
                {
                    OnSetMainUISytle((TownUI.MainUIStyle)notification.Body);
                }
                break;
            case NotifyType.TOWN_OPEN_POTION_STORAGE:
                {
                    OnOpenPotionStoragePanel();
                }
                break;
            case NotifyType.TOWN_SELECT_USE_POTION:
                {
                    OnSelectUsePotion((InvGameItem)notification.Body);
                }
                break;
            case NotifyType.TOWN_SHOW_BUFF_DES:
                {
                    OnShowBuffDes((BuffDes)notification.Body);
                }
                break;
            case NotifyType.TOWN_HIDE_BUFF_DES:
                {
                    OnHideBuffDes();
                }
                break;
            case NotifyType.TOWN_FUN_OPEN_GUILD:
                {
                    OnFunOpenGuild((PanelId)notification.Body);
                }
                break;
            case NotifyType.TOWN_SHOW_PLAYER_INTERACTION:
                {
                    OnShowPlayerInteraction((PlayerAllInfo)notification.Body);
                }
                break;
            case NotifyType.TOWN_SHOW_ENDLESS_TIPS:
                {
                    OnShowEndlessTips((string)notification.Body);
                }
                break;
            case NotifyType.UPDATE_MAP_CHEST_VIEW:
                {
                    UpdateMapChestView();
                }
                break;
            case NotifyType.UPDATE_EXP_FIND_VIEW:
                {
                    UpdateExpFindView();
                }
                break;
            case NotifyType.CHECK_AND_SHOW_ACHIEVEMENT_TIPS:
                {
                    _CheckAndShowAchievementTips();
                }
                break;
            case NotifyType.CHECK_AND_SHOW_PRIVATE_CHAT_MESSAGE_TIPS:
                {
                    _CheckAndShowChatMessageTips();
                }
                break;
            case NotifyType.ShowSwipeTips:
                if (_UI)
                {
                }
                break;
            case NotifyType.REQASSIST:
                // Assist is requested only when FightManager holds an AllyBUAtkResp.
                if (_UI && ManagerTemplate<FightManager>.instance.AllyBUAtkResp != null)
                    _UI.ReqAssist();
                break;
            case NotifyType.HURTED_TIPS:
                if (_UI)
                {
                    // Body must be a boxed bool; it is forwarded as the show flag for the hurt
                    // tip.
                    bool value = (bool)notification.Body;
                    _UI.showHurtedTips(value);
                }
                break;
            case NotifyType.RANDOW_ESCORT:
                if (_UI)
                {
                    // The result index is set before the panel is activated, so the panel already
                    // holds its result when it appears.
                    int index = (int)notification.Body;
                    _UI.randomEscortPanel.SetResult(index);
                    _UI.randomEscortPanel.gameObject.SetActive(true);
                }
                break;
            case NotifyType.CHAT_GROUP_SHOW:
                OnChatGroupShow((bool)notification.Body);
                break;
            case NotifyType.PING_STATUS_CHANGE:
                // Body must be a boxed int holding the ping in milliseconds.
                _OnPingStatusChange((int)notification.Body);
                break;

            case NotifyType.SHOWN_ARENA_PANEL:
                // A shown arena panel resets the HUD's main menu.
                if (_UI)
                    _UI.ResetMainMenu();
                break;
        }
    }

    /// <summary>
    /// Shows the party size as "X" plus the member count; for example, 3 members give "X3". It
    /// reads _UI without a null check, so it expects the HUD to exist, including when OnSceneLoaded
    /// calls it with no arguments.
    /// </summary>
    void OnTeamInfoUpdate(params object[] args)
    {
        int teamCount = ManagerTemplate<PartyManager>.instance.GetListMember().Count;
        _UI.txtTeamCount.text = "X" + teamCount.ToString();
    }

    /// <summary>
    /// Protocol listener for the Team2 member list response; it only asks the HUD to refresh and
    /// ignores the payload.
    /// </summary>
    void Team2MembersInfo(params object[] args)
    {
        _UI.Team2MembersInfo();

    }
    /// <summary>
    /// The protocol payload arrives in args[1]; if it is not a PlayerQuitTeam2Resp, the "as" cast
    /// yields null and reading quit_id throws.
    /// </summary>
    void LeaveTeam2(params object[] args)
    {
        PlayerQuitTeam2Resp resp = args[1] as PlayerQuitTeam2Resp;
        // Only the local player's own departure hides the team flag; another member quitting
        // leaves it visible.
        if (resp.quit_id == PlayerManager.PlayerVO.playerID)
        {
            _UI.btnFBTeamFlag.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The same args[1] convention as LeaveTeam2 applies, with a PlayerKickTeam2Resp payload.
    /// </summary>
    void Team2Kick(params object[] args)
    {
        PlayerKickTeam2Resp resp = args[1] as PlayerKickTeam2Resp;
        // When the kicked id is the local player, the team count text is reset to "0".
        if (resp.be_kick_id == PlayerManager.PlayerVO.playerID)
        {
            _UI.txtFBTeamCount.text = "0";
        }
    }

    /// <summary>
    /// Called straight from HandleNotification; it has no null check on _UI.
    /// </summary>
    void UpdateExpFindView()
    {
        _UI.expFindView.UpdateData();
    }

    /// <summary>
    /// The guild present part is shown only when there is at least one present info and the rest
    /// count from GetRestPresentNum is above zero; for example, 2 infos with 0 left keep it hidden.
    /// </summary>
    void _OnGuildPresentInfoUpdaeted(params object[] args)
    {
        _UI.guildPresentPart.SetActive(ManagerTemplate<GuildManager>.instance.guildPresentInfos.Count > 0 && (ManagerTemplate<GuildManager>.instance.GetRestPresentNum() > 0));
    }

    /// <summary>
    /// The red envelope part is visible exactly while GuildManager lists at least one new envelope.
    /// </summary>
    void _OnNewGuildRedPaperUpdated(params object[] args)
    {
        _UI.guildRedPaperPart.SetActive(ManagerTemplate<GuildManager>.instance.newGuildRedEnvolopes.Count > 0);
    }

    /// <summary>
    /// Shows one achievement tip at a time, taking an id from AchievementManager only when the tip
    /// panel is idle.
    /// </summary>
    void _CheckAndShowAchievementTips()
    {
        // While a tip is on screen, nothing is taken out, so a pending id is not consumed and not
        // overwritten by a newer one.
        if (_UI.achievementTipsPanel.gameObject.activeSelf)
        {
            return;
        }
        int achievementId = ManagerTemplate<AchievementManager>.instance.TakeTipsOut();
        // Ids of zero or below mean nothing is pending, and the panel stays hidden.
        if (achievementId > 0)
        {
            // The panel is activated before its content is filled.
            _UI.achievementTipsPanel.gameObject.SetActive(true);
            _UI.achievementTipsPanel.UpdateContent(achievementId);
        }
    }

    void _CheckAndShowChatMessageTips()
    {
    }

    void OnPKModeIconShowCounter()
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.pkmode.PKModeShowCounter();
        }
    }

    void UpdateMapChestView()
    {
        if (_UI != null)
        {
            _UI.UpdateMapChestUI();
        }
    }

    void OnShowEndlessTips(string message)
    {
        if (_UI != null)
        {
            _UI.endlesstips.InsertMessage(message);
        }
    }

    /// <summary>
    /// Opens the interaction panel by prefab path, then looks the view up again by the same path to
    /// hand it the player's data; a null player skips both steps.
    /// </summary>
    void OnShowPlayerInteraction(PlayerAllInfo playerinfo)
    {
        if ( playerinfo != null)
        {
            UIManager.instance.ShowUIPanel("UI/Prefab/PlayerInteraction/PlayerInteractionPanel", false, string.Empty, 0, null,
                100, false);
            var _UI = UIManager.instance.getPanel("UI/Prefab/PlayerInteraction/PlayerInteractionPanel") as PlayerInteractionView;
            _UI.UpdateInteractionTempData(playerinfo);
        }
    }

    /// <summary>
    /// The guild-open notification carries a PanelId whose id selects what the HUD shows.
    /// </summary>
    void OnFunOpenGuild(PanelId pid)
    {
        if (_UI != null)
        {
            _UI.UpdateUIShow(pid.id);
        }
    }

    /// <summary>
    /// Buff descriptions use one view method for both directions: true with the BuffDes to show it,
    /// and false with null to hide it.
    /// </summary>
    void OnShowBuffDes(BuffDes buffdes)
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.buffinfoView.ShowBuffDes(true, buffdes);
        }
    }

    void OnHideBuffDes()
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.buffinfoView.ShowBuffDes(false, null);
        }
    }

    void OnSelectUsePotion(InvGameItem item)
    {
    }

    void OnChatGroupShow(bool isShow)
    {
        if (_UI != null)
        {
            _UI.ChatGroupShow(isShow);
        }
    }

    /// <summary>
    /// Rebuilds the potion storage grid at the size ItemManager reports, then fills it with copies
    /// of the recovery items.
    /// </summary>
    void OnOpenPotionStoragePanel()
    {

        if (_UI != null)
        {
            _UI.actionButtonGroup.PotionStorage.Build(ManagerTemplate<ItemManager>.instance.storageSize);
            List<InvGameItem> recoveryItemList = ManagerTemplate<ItemManager>.instance.GetRecoveryItemList();

            List<InvGameItem> handleItemList = new List<InvGameItem>();
            // Slot positions are 1-based and follow list order; three recovery items get locations
            // 1, 2 and 3.
            short position = 1;
            foreach (InvGameItem item in recoveryItemList)
            {
                // A new InvGameItem is made from each item's miteminfo, and location is set on
                // that new object rather than on the ItemManager list item.
                InvGameItem handleItem = new InvGameItem(item.miteminfo);
                handleItem.location = position;
                handleItemList.Add(handleItem);
                position++;
            }

            // The fill shows the strength level type, and the final argument is false.
            _UI.actionButtonGroup.PotionStorage.Fill(handleItemList, CommonItemSlot.ShowLevelType.strength, false);
        }
    }

    void OnSetMainUISytle(TownUI.MainUIStyle style)
    {
        if (_UI != null)
        {
            _UI.SetMainUIStyle(style);
        }
    }

    void OnRefleshPKModeIcon()
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.pkmode.RefleshPKModeIcon();
            _UI.playerInfoMenuGroup.RefreshPKModeBtnState();
        }
    }

    /// <summary>
    /// The HUD refresh runs in a callback handed to DelayCallManager, so it reads PlayerManager.me
    /// when the callback fires, not when the notification arrived.
    /// </summary>
    void OnPlayerInfoUpdate()
    {
        if (_UI != null)
        {
            DelayCallManager.Instance().AddDelay(delegate(object msgArg)
            {
                // The player info panel is updated first, then the power-change hint is evaluated
                // against the same player object.
                _UI.playerInfoMenuGroup.updatePlayerInfo(PlayerManager.me);
                _UI.funcOpenCon.OnShowPowerChangeHint(PlayerManager.me);
            }, null, 2, true, false, true);
        }
    }

    void OnSkillIconUpdate()
    {
        if (_UI != null)
        {
            _UI.actionButtonGroup.Refresicon();
        }
    }

    /// <summary>
    /// Map name and icon come from the current map's SceneTemplate; with no current map info, the
    /// label is left unchanged.
    /// </summary>
    void OnMapNameUpdate()
    {
        if (_UI != null)
        {
            Config.SceneTemplate sceneInfo = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
            if (sceneInfo != null)
            {
                _UI.subMenuGroup.UpdateMapName(sceneInfo.sceneName,sceneInfo.sceneIconName);
            }
        }
    }

    #region PureMVC function

    /// <summary>
    /// Subscribes handlers on the shared event bus, some keyed to a specific manager as sender, and
    /// on ProtocolManager. Each registration here has a matching removal with the same sender,
    /// event and handler in OnRemove, and a listener added without one keeps calling this mediator
    /// after removal.
    /// </summary>
    public override void OnRegister()
    {
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.ACTIVE_SHOURTCUT_INFO, ActiveShowTaskInfo);
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.UPDATE_VITALITY_INFO, UpdateVitalityTaskInfo);
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.UPDATE_SHOURTCUT_INFO, UpdateTaskInfo);
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.SHOW_BY_BUFFCLICK, onSHOW_BY_BUFFCLICK);
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.HIDE_BY_BUFFCLICK, onHIDE_BY_BUFFCLICK);

        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.GET_GUILD_INFO_COMP, UpdateGuildTaskInfo);
        // Path guide events are keyed to the PathGuideManager instance as sender, not to
        // EventManager itself.
        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.START_PATH_GUIDE, OnStartPathGuide);
        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE, OnStopPathGuide);
        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.MINI_MAP_PATH_GUIDE, OnMiniMapPathGuide);
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.SCENE_PREPARED, UpdateTownUIView);
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.TOWN_BUFF_UPDATE, _UpdateBUFF);
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.TOWN_PANLE_FUN_OPEN, _OnPanelOpen);
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.PLAYER_GET_OWN_FUNC_LIST, _OnGetOwnFuncList);
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.TOWN_SHOW_MAINMENU_HINT, _OnShowMainMenuHint);        
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.FETCH_TARGET_PLAYER_DATA, _OnFetchTargetPlayerData);        
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.SCENE_ENTERED, OnSceneLoaded);        
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.TOUCH_GROUND, _MoveMainMenuBack);
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.TOUCH_UI, _AddTouchUIEffect);
        // This event is keyed by a literal string rather than a GameEvent constant, and OnRemove
        // must use the same literal.
        EventManager.instance.AddEventListener(EventManager.instance, "update_gift_list", _OnGiftListUpdate);
        EventManager.instance.AddEventListener(ManagerTemplate<ItemManager>.instance, GameEvent.COMMON_STORAGE_UPDATE, _OnCommonStorageUpdate);
        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.GAME_FEVENTDATA, _OnGetGameFEventData);
        EventManager.instance.AddEventListener(ManagerTemplate<ItemManager>.instance, GameEvent.BACKPACK_NEW_ITEM_ADD, _OnNewItemAdd);

        EventManager.instance.AddEventListener(ManagerTemplate<SkillManager>.instance, GameEvent.TOWN_AUTO_EQUIP_SKILL, _OnAutoEquipSkill);
        EventManager.instance.AddEventListener(ManagerTemplate<SkillManager>.instance, GameEvent.SKILL_LEARN_NEW_SKILL, _OnLearnNewSkill);
        EventManager.instance.AddEventListener(ManagerTemplate<FightManager>.instance, GameEvent.AUTO_ATK_STATE_CHANGE, OnAutoATKStateChange);

        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, GameEvent.PARTY_INFO_UDPATE, OnTeamInfoUpdate);

        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, GameEvent.GUILD_PRESENT_INFO_UPDATED, _OnGuildPresentInfoUpdaeted);
        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, GameEvent.GUILD_NEW_RED_PAPER_UPDATED, _OnNewGuildRedPaperUpdated);
        
        #region 跨服2
        // Protocol handlers are keyed by the integer value of ProtocolCode and receive the decoded
        // response in args[1].
        ProtocolManager.instance.AddProtocolListent((int)ProtocolCode.PlayerTeam2MembersInfoResp, Team2MembersInfo);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolCode.PlayerQuitTeam2Resp, LeaveTeam2);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolCode.PlayerKickTeam2Resp, Team2Kick);
        #endregion

        // 更新时间
        EventManager.instance.AddEventListener(ManagerTemplate<TimeManager>.instance, GameEvent.PER_MIN_UPDATE, UpdateCurrentTime);
    }

    /// <summary>
    /// Buff clicks toggle the task shortcut panel: the show event passes true and the hide event
    /// passes false.
    /// </summary>
    void onSHOW_BY_BUFFCLICK(params object[] args)
    {
        if(_UI != null)
        {
            _UI.playerInfoMenuGroup.taskShortcutInfo.HideOrShow(true);
        }
    }

    void onHIDE_BY_BUFFCLICK(params object[] args)
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.taskShortcutInfo.HideOrShow(false);
        }
    }

    /// <summary>
    /// Forwards args[0], the event's first argument, unchanged as the task data.
    /// </summary>
    void UpdateTaskInfo(params object[] args)
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.taskShortcutInfo.UpdateTaskInfo(args[0]);
        }
    }

     void UpdateVitalityTaskInfo(params object[] args)
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.taskShortcutInfo.UpdateDailyTaskInfo();
        }
    }

    /// <summary>
    /// Reached both from the event bus, which forwards args[0], and from GUILD_QUIT with a null
    /// array, which falls back to true.
    /// </summary>
    void ActiveShowTaskInfo(params object[] args)
    {
        if (_UI != null)
        {

            if (args != null)
                _UI.playerInfoMenuGroup.taskShortcutInfo.ActiveShowTaskInfo(args[0]);
            else
                _UI.playerInfoMenuGroup.taskShortcutInfo.ActiveShowTaskInfo(true);
        }
    }

    void UpdateGuildTaskInfo(params object[] args)
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.taskShortcutInfo.UpdateGuildTaskInfo();
        }
    }

    void OnUpdateTaskList(params object[] args)
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.taskShortcutInfo.OnUpdateTaskList();
        }
    }

    

    void OnMiniMapPathGuide(params object[] args)
    {
        if (_UI != null)
        {
            _UI.pathFindingStateWatcher.OnMiniMapPathGuide();
        }
    }

    void OnStopPathGuide(params object[] args)
    {
        if (_UI != null)
        {
            _UI.pathFindingStateWatcher.OnStopPathGuide();
        }
    }


    void OnStartPathGuide(params object[] args)
    {
        if (_UI != null)
        {
            _UI.pathFindingStateWatcher.OnStartPathGuide();
        }
    }

    void OnAutoATKStateChange(params object[] args)
    {
        if (_UI != null)
        {
            _UI.UpdateAutoATKState();
        }
    }

    /// <summary>
    /// SCENE_PREPARED asks the HUD to load its scene-dependent parts.
    /// </summary>
    void UpdateTownUIView(params object[] args)
    {
        if (_UI != null)
        {
            _UI.LoadScene();
        }
    }

    /// <summary>
    /// Mirrors OnRegister one-for-one; the order of removals does not matter, but each sender,
    /// event and handler must match its registration exactly.
    /// </summary>
    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.ACTIVE_SHOURTCUT_INFO, ActiveShowTaskInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.UPDATE_SHOURTCUT_INFO, UpdateTaskInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.GET_GUILD_INFO_COMP, UpdateGuildTaskInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.UPDATE_VITALITY_INFO, UpdateVitalityTaskInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.SHOW_BY_BUFFCLICK, onSHOW_BY_BUFFCLICK);
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.HIDE_BY_BUFFCLICK, onHIDE_BY_BUFFCLICK);

        EventManager.instance.RemoveEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.START_PATH_GUIDE, OnStartPathGuide);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE, OnStopPathGuide);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.MINI_MAP_PATH_GUIDE, OnMiniMapPathGuide);

        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.SCENE_PREPARED, UpdateTownUIView);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.TOWN_BUFF_UPDATE, _UpdateBUFF);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.TOWN_PANLE_FUN_OPEN, _OnPanelOpen);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.PLAYER_GET_OWN_FUNC_LIST, _OnGetOwnFuncList);        
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.TOWN_SHOW_MAINMENU_HINT, _OnShowMainMenuHint);        
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, GameEvent.FETCH_TARGET_PLAYER_DATA, _OnFetchTargetPlayerData);        
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.SCENE_ENTERED, OnSceneLoaded);        
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.TOUCH_GROUND, _MoveMainMenuBack);        
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.TOUCH_UI, _AddTouchUIEffect);
        EventManager.instance.RemoveEventListener(EventManager.instance, "update_gift_list", _OnGiftListUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ItemManager>.instance, GameEvent.COMMON_STORAGE_UPDATE, _OnCommonStorageUpdate);
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.GAME_FEVENTDATA, _OnGetGameFEventData);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ItemManager>.instance, GameEvent.BACKPACK_NEW_ITEM_ADD, _OnNewItemAdd);

        EventManager.instance.RemoveEventListener(ManagerTemplate<SkillManager>.instance, GameEvent.TOWN_AUTO_EQUIP_SKILL, _OnAutoEquipSkill);
        EventManager.instance.RemoveEventListener(ManagerTemplate<SkillManager>.instance, GameEvent.SKILL_LEARN_NEW_SKILL, _OnLearnNewSkill);
        EventManager.instance.RemoveEventListener(ManagerTemplate<FightManager>.instance, GameEvent.AUTO_ATK_STATE_CHANGE, OnAutoATKStateChange);

        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, GameEvent.PARTY_INFO_UDPATE, OnTeamInfoUpdate);

        EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, GameEvent.GUILD_PRESENT_INFO_UPDATED, _OnGuildPresentInfoUpdaeted);
        EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, GameEvent.GUILD_NEW_RED_PAPER_UPDATED, _OnNewGuildRedPaperUpdated);

        EventManager.instance.RemoveEventListener(ManagerTemplate<TimeManager>.instance, GameEvent.PER_MIN_UPDATE, UpdateCurrentTime);

        #region 跨服2
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolCode.PlayerTeam2MembersInfoResp, Team2MembersInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolCode.PlayerQuitTeam2Resp, LeaveTeam2);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolCode.PlayerKickTeam2Resp, Team2Kick);
        #endregion

    }

    /// <summary>
    /// Turns a ping value into a colored label; for example, 5 gives "[00FF00]Ping &lt; 10ms[-]",
    /// 50 gives green "Ping = 50ms", 100 gives yellow "Ping = 100ms", and 1000 gives red "Ping &gt;
    /// 1000ms".
    /// </summary>
    void _OnPingStatusChange(int pingValue)
    {
        if (_UI != null)
        {
            string pingLabelStr;
            string spriteName = "ZJ_dianci";//默认网络符号
            string pintStr = "Ping < ";
            // The first test is inclusive, so exactly 10 takes the "< 10" branch and never reaches
            // the next test.
            if (pingValue <= PING_SMOOTH)
            {
                pintStr = "Ping < " + PING_SMOOTH;
                pingLabelStr = "[00FF00]" + pintStr + "ms[-]";
            }
            else if (pingValue >= PING_SMOOTH && pingValue < PING_NORMAL)
            {
                pintStr = "Ping = " + pingValue;
                pingLabelStr = "[00FF00]" + pintStr + "ms[-]";
            }
            else if (pingValue >= PING_NORMAL && pingValue < PING_DIFFICULT)
            {
                pintStr = "Ping = " + pingValue;
                pingLabelStr = "[FFFF00]" + pintStr + "ms[-]";
            }
            else
            {
                pintStr = "Ping > " + PING_DIFFICULT;
                pingLabelStr = "[FF0000]" + pintStr + "ms[-]";
            }
            // Every branch assigns pingLabelStr, so the label is always written; the sprite name
            // is set on each ping update.
            _UI.pingLable.text = pingLabelStr;
            _UI.pingImage.spriteName = spriteName;
        }
        // The clock refresh runs even when _UI is null, and UpdateCurrentTime returns early in
        // that case.
        UpdateCurrentTime();
    }

    /// <summary>
    /// Driven by the per-minute TimeManager event and by each ping update; the time text is
    /// prefixed with ColorConst.colorString06.
    /// </summary>
    void UpdateCurrentTime(params object[] args)
    {
        if (_UI == null)
        {
            return;
        }
        _UI.timeLabel.text = ColorConst.colorString06 + TimeManager.instance.GetCurrentTime();
    }

    void _OnGetOwnFuncList(params object[] args)
    {
        // The own-function check runs only after funcOpenCon reports that all function openings
        // have finished.
        if (_UI != null && _UI.funcOpenCon.isAllFunOpenFinish)
        {
            _UI.funcOpenCon.CheckOwnFunction();
        }
    }

    /// <summary>
    /// Event variant of the interaction popup: the player data comes in args[0], and the view is
    /// updated only if the lookup returns a PlayerInteractionView.
    /// </summary>
    void _OnFetchTargetPlayerData(params object[] args)
    {
        if (_UI != null)
        {
            PlayerAllInfo targetPlayerData = args[0] as PlayerAllInfo;
            UIManager.instance.ShowUIPanel("UI/Prefab/PlayerInteraction/PlayerInteractionPanel", false, string.Empty, 0, null,
                100, false);
            var playerInteractionView = UIManager.instance.getPanel("UI/Prefab/PlayerInteraction/PlayerInteractionPanel") as PlayerInteractionView;
            if (playerInteractionView != null)
            {
                playerInteractionView.UpdateInteractionTempData(targetPlayerData);
            }
        }
    }

    void _OnGetGameFEventData(params object[] args)
    {
        if (_UI != null)
        {
            // Forwards red-point data to RedPointManager, with the function type cast to int as
            // the node key and nData as its value; it runs only when a HUD exists.
            RedPointEventData eventData = args[0] as RedPointEventData;
            ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)eventData._FunctionType, eventData.nData);
        }
    }

    void _OnAutoEquipSkill(params object[] args)
    {
        if (_UI != null && !UIManager.instance.isPanelShow("UI/Prefab/SkillNew/SkillPanel_new"))
        {
            GameSkill newSkill = args[0] as GameSkill;
        }
    }

    void _OnLearnNewSkill(params object[] args)
    {
        // New skill hints are suppressed while the skill panel prefab is showing, and the hint is
        // told whether a function opening is in progress.
        if (_UI != null && !UIManager.instance.isPanelShow("UI/Prefab/SkillNew/SkillPanel_new"))
        {
            GameSkill newSkill = args[0] as GameSkill;
            _UI.funcOpenCon.newSkillHintController.ShowNewSkill(newSkill, _UI.funcOpenCon.isCurFuncOpening);
        }
    }

    void _OnCommonStorageUpdate(params object[] args)
    {
        if (_UI != null)
        {
            // Any change to common storage rechecks which potion the action buttons can use.
            _UI.actionButtonGroup.CheckUsePotion();
        }
    }

    void _OnGiftListUpdate(params object[] args)
    {
        if (_UI != null)
        {
            // A gift list update rechecks function hints and owned functions, then the charge
            // button.
            _UI.funcOpenCon.CheckAllFunctionHint();
            _UI.funcOpenCon.CheckOwnFunction();
            //chongzhi
            _UI.playerInfoMenuGroup.CheckChargeButton();
        }
    }

    void _OnShowMainMenuHint(params object[] args)
    {
        if (_UI != null)
        {
            
        }
    }

    void _OnNewItemAdd(params object[] args)
    {
        // The backpack hint is turned on only when ItemManager reports the backpack full; this
        // handler never turns it off.
        if (_UI != null && ManagerTemplate<ItemManager>.instance.isBackpackFull())
        {
            _UI.subMenuGroup.ShowBackpackHint(true);
        }
    }

    void _OnPanelOpen(params object[] args)
    {
        // Ignored while MapSceneManager is loading a scene; otherwise the main menu is activated
        // and marked shown before the opened function is presented.
        if (_UI != null && !ManagerTemplate<MapSceneManager>.instance.isLoadingScene)
        {
            _UI.mainMenuGroup.gameObject.SetActive(true);
            _UI.mIsShow = true;
            PanelId pIdObj = args[0] as PanelId;
            _UI.funcOpenCon.ShowOpenFunction(pIdObj);

            // After the opening is shown, the main menu is moved with false.
            _UI.MoveMainMenu(false);
        }
    }

    void _AddTouchUIEffect(params object[] args)
    {
        if (_UI != null)
        {
            // The touch effect is taken from Pool under the UI layer and placed by converting the
            // screen touch position through the 2D UI camera; args[0] must be a TouchedObject.
            TouchedObject touchedObject = args[0] as TouchedObject;
            GameObject go = Pool.Get("UI/Prefab/UIEffect/TouchEffectPanel", Scene.Instance.uiLayer);
            go.transform.position = Scene.Instance.uiCamera2D.ScreenToWorldPoint(touchedObject.touchPosition);
        }
    }

    void _MoveMainMenuBack(params object[] args)
    {
        if (_UI != null)
        {
        }
    }

    /// <summary>
    /// On entering a scene, refreshes in order the self icon, the PK mode icon and button, the
    /// potion check, the map functions for the current map, the team count and the buffs.
    /// </summary>
    void OnSceneLoaded(params object[] args)
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.UpdateSelfICON(PlayerManager.me);

            _UI.playerInfoMenuGroup.pkmode.RefleshPKModeIcon();
            _UI.playerInfoMenuGroup.RefreshPKModeBtnState();
            _UI.actionButtonGroup.CheckUsePotion();
            _UI.subMenuGroup.mapFuncCon.UpdateFunction(ManagerTemplate<MapSceneManager>.instance.getCurMapInfo());
            OnTeamInfoUpdate();
            _UpdateBUFF();
        }
    }

    /// <summary>
    /// Passes PlayerManager's current buff list to the buff info view.
    /// </summary>
    void _UpdateBUFF(params object[] args)
    {
        if (_UI != null)
        {
            _UI.playerInfoMenuGroup.buffinfoView.UpdateBuffInfo(ManagerTemplate<PlayerManager>.instance.MyBuff());
            List<BuffData> myBuff = ManagerTemplate<PlayerManager>.instance.MyBuff();
            int count = myBuff.RemoveAll(e => e.infoCfg.isShow == BuffManager.BuffShowType.VISIBLE);
        }
    }

    #endregion
}
