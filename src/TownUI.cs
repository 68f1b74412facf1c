/*
 * Drives the town-scene HUD. Start wires button clicks and EventManager listeners, and OnDestroy
 * removes them; after that, manager events show or hide buttons, badges and guide-hint labels.
 * SetMainUIStyle hides widgets either with SetActive or by moving them far off-screen, and records
 * each one in affectedGOList with an undo action that ResetMainUI replays and then clears.
 * Coroutines started in Start poll the fight lists every half second for the counter-attack button
 * and run the cooldowns for the counter-attack, assist and request buttons. Toggling the main menu
 * swaps the sub-menu and action groups between cached and parked positions, and UI touch stays off
 * until the menu tween finishes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class TownUI : MonoBehaviour
{
    /// <summary>
    /// Seconds that PlayerShow counts down after the menu closes before it deactivates
    /// mainMenuGroup; it is read as a float there.
    /// </summary>
    private const int TimeFullCount = 3;

    /// <summary>
    /// SetMainUIStyle changes the layout only for Style0, Style1 and ArenaStyle; None and
    /// _LastNotUse are only stored in mUIStyle.
    /// </summary>
    public enum MainUIStyle
    {
        None,
        Style0,
        Style1,
        ArenaStyle,
        _LastNotUse,
    }

    #region 检测信号
    public GameObject pingStatus;

    public UILabel pingLable;

    public UILabel timeLabel;

    public UISprite pingImage;

    /// <summary>
    /// 滑动提示
    /// </summary>
    public EndlessTips endlesstips;
    #endregion

    #region 摇杆方向
    /// <summary>
    /// 摇杆层级位置
    /// </summary>
    public GameObject JoyStickMask;

    /// <summary>
    /// 摇杆方向位置
    /// </summary>
    public GameObject JoyStickDirection;
    private PlayerAniConifg.directionStatus mplayerdirection;
    #endregion

    #region 飘裳tips控制
    /// <summary>
    /// 飘裳位置
    /// </summary>
    public GameObject defaultTipsPlace;
    #endregion

    #region 主要对象
    /// <summary>
    /// Template cloned by crateItemSlot.
    /// </summary>
    public GameObject nTempItemSlot;
    public UIButton btnPlayerICON;
    public UIButton btnMainMenu;
    public UIPlayTween playmainbtn;
    public PathFindingStateWatcher pathFindingStateWatcher;
    public AutoATKStateWatcher autoATKStateWatcher;
    #endregion

    public UIButton btnRelogin;

    public GameObject chatpart;

    public GameObject guildPresentPart;
    public GameObject guildRedPaperPart;

    public UIPlayTween tweenTopRight;
    public UIPlayTween tweenBottomRight;

    public UIScrollView scrollMain;
    public List<UIAnchor> anchorlist = new List<UIAnchor>();
    public UIPlayTween mainmenuTween;

    /// <summary>
    /// Static, so every TownUI shares it. MoveMainMenu flips it, ResetMainMenu and
    /// OnClickbtnMainMenu read it, and OnDestroy puts it back to false.
    /// </summary>
    public static bool isMenuShow = false;

    #region menu group
    public MainMenuButtonGroup mainMenuGroup;
    public SubMenuButtonGroup subMenuGroup;
    public ActionButtonGroup actionButtonGroup;
    public PlayerInfoMenuGroup playerInfoMenuGroup;
    public ExpFindShortcut expFindView;
    public AchievementTipsPanel achievementTipsPanel;
    /// <summary>
    /// Fixed local position the sub-menu group returns to when the main menu closes or ResetMainUI
    /// runs; it is set here and not read from the scene.
    /// </summary>
    private Vector3 cachedSubMenuButtonGroupPos = new Vector3(-352.0f, -170.0f, 0.0f);
    public TargetInfoView targetInfo;
    public UILabel MapName;
    /// <summary>
    /// Vector3.zero means "not captured yet": SetSubMenuGrop2Active stores the first position it
    /// sees, and stores it again on every call while the stored value is still zero.
    /// </summary>
    private Vector3 cachedSubMenuButtonGroup2Pos = Vector3.zero;
    /// <summary>
    /// Position the action button group returns to when the main menu closes.
    /// </summary>
    private Vector3 cachedActionButtonGroupPos = new Vector3(-635.0f, 354.0f, 0.0f);
    /// <summary>
    /// (-2000, -2000, -2000) parks the sub-menu and action groups off-screen while the main menu is
    /// open, without deactivating them.
    /// </summary>
    private Vector3 disappearPos = -2000.0f * Vector3.one;
    /// <summary>
    /// Each entry pairs a hidden object with the action that restores it. A null action means
    /// "restore with SetActive(true)". SetToStyle1 and SetToStyleArena fill the list, and
    /// ResetMainUI replays and clears it.
    /// </summary>
    private List<KeyValuePair<GameObject, Action<GameObject>>> affectedGOList = new List<KeyValuePair<GameObject, Action<GameObject>>>();
    private PlayerAllInfo playerData;
    private int index = 0;
    private Vector3 originalMenuPos = new Vector3();
    private Vector3 toMemuPos = new Vector3();
    public FunctionOpenController funcOpenCon;
    private Vector3 orignalChatPos;
    #endregion

    /// <summary>
    /// Template cloned by creteFlyItem.
    /// </summary>
    public GameObject nTempFlyItem;

    private MainUIStyle mUIStyle;

    /// <summary>
    /// True while a PlayerShow countdown is running. MoveMainMenu(true) sets it to false, which
    /// ends that loop and leaves the menu group active.
    /// </summary>
    public bool mIsShow = false;

    public UIButton antiAttack;
    public UIButton btnSetting;
    public UIButton btnTeam;
    public UILabel txtTeamCount;

    public UIButton btnFBTeamFlag;
    public UILabel txtFBTeamCount;
    public GameObject teamFullAnimation;

    public UIButton nLeftBT;
    public GameObject nLeftBT_stateIcon;
    public UIPlayTween Group2;
    public GameObject nShineDaily;
    public GameObject swipeTips;
    public UIButton btnAssist;
    public UILabel txtAssist;

    /// <summary>
    /// Set by OnClickAntiAttack and cleared after three seconds by ReAttackCD. While it is set,
    /// AntiAttackLoop skips its tween update.
    /// </summary>
    private bool isInReAttackCD = false;
    /// <summary>
    /// Set when the assist button is clicked and cleared 300 seconds later by BtnAssistCDTimes.
    /// While it is set, ReqAssist never shows the button.
    /// </summary>
    private bool inAssistCD = false;
    /// <summary>
    /// True from 20 to 50 seconds after ReqAssist shows the button. During that window only a
    /// request of a different type than lastReqType can show it again.
    /// </summary>
    private bool inReqCD = false;
    private byte lastReqType = 0x00;

    public UIGrid parentgrid;
    public UIWidget hurtedTips;

    public GameObject chatGroup;
    public UIButton btnDigger;
    public UIButton btnTreasure;
    public UIButton btnCall;
    public UIButton btnTransaction;
    public ChatMessageTips chatMessageTips;

    /// <summary>
    /// 副本隐藏与其他玩家
    /// </summary>
    public UIButton btnHiddleAround;

    public UIButton BtnFaceBook;
    public UISprite ImgFaceBook;

    public UIButton BtnSevenDayLogin;
    public UITexture TextureSevenDayReward;
    public UILabel TxtRewardName;
    public UILabel TxtRewardHint;
    public UISprite ImgSevenDayEffect;

    public GameObject SelectTargetGuideHint;
    public GameObject PerformanceUpGuideHint;
    public GameObject ChangeToFightModeGuideHint;
    public UILabel TxtSelectTargetGuide;
    public UILabel TxtPerformanceUpGuide;
    public UILabel TxtChangeToFightModeGuide;

    public RandomEscortColor randomEscortPanel;
    public TiShiView ContineEscortPanel;

    /// <summary>
    /// Runs from OnEnable, so button visibility is checked again each time the HUD is enabled, and
    /// the sprite name is reapplied each time.
    /// </summary>
    private void FaceBookBtnUpdate()
    {
        BtnFaceBook.gameObject.SetActive(IsInShanQingSdk());
        ImgFaceBook.spriteName = "fb";
    }

    private void OnClickFaceBook(GameObject go)
    {
        // The check comes before the explicit cast below, which would throw InvalidCastException
        // if CurSdk were another SDK type.
        if (!IsInShanQingSdk())
        {
            UnityEngine.Debug.LogError("is not in shanqing sdk");
            return;
        }
        SdkShanQing sdk = (SdkShanQing)ManagerTemplate<SDKManager>.instance.CurSdk;
        sdk.OpenGiftPage();
    }

    private bool IsInShanQingSdk()
    {
        if (ManagerTemplate<SDKManager>.instance.CurSdk == null)
            return false;

        // Compares the exact runtime type, so a subclass of SdkShanQing gives false here, unlike
        // an "is" test.
        if (ManagerTemplate<SDKManager>.instance.CurSdk.GetType() == typeof(SdkShanQing))
            return true;

        return false;
    }

    private void OnClickSevenDayButton(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Activity/SevenDayLogin/SevenDayLoginPanel");
    }

    /// <summary>
    /// Ignores its args, so the seven-day response and both level-up events can all use it. The
    /// button hides when there is no response or when every entry is received. Otherwise the first
    /// unreceived entry's config is the default, and the loop takes the first unreceived entry, in
    /// response order, that SevenLoginCanGetReward accepts, and lights the effect for it. Example:
    /// day 1 received, days 2 and 3 not, only day 3 claimable: the list is [2, 3], the default is
    /// 2, the loop picks 3, and the effect is on.
    /// </summary>
    private void OnSevenDayLoginRespUpdate(params object[] args)
    {
        if (ManagerTemplate<ActivityManager>.instance.LoginSevenResp == null)
        {
            BtnSevenDayLogin.gameObject.SetActive(false);
            return;
        }

        // ToList builds a new list, so RemoveAll below does not change the response's info
        // collection.
        var listItems = ManagerTemplate<ActivityManager>.instance.LoginSevenResp.info.ToList();
        listItems.RemoveAll(item => item.is_receive == (int)CfgLoginSeven.OperateType.Received);

        if (listItems.Count <= 0)
        {
            BtnSevenDayLogin.gameObject.SetActive(false);
            return;
        }

        BtnSevenDayLogin.gameObject.SetActive(true);
        // The effect starts off, and only the loop below turns it on when a claimable entry is
        // found.
        ImgSevenDayEffect.gameObject.SetActive(false);

        // This default is what gets shown when no remaining entry is claimable yet.
        var currentShowItem = ManagerTemplate<ActivityManager>.instance.LoginSevenTbl.data.Find(item => item.id == listItems[0].id);
        for (int i = 0; i < listItems.Count; i++)
        {
            // Entries whose id is missing from the config table are skipped rather than shown.
            var index = ManagerTemplate<ActivityManager>.instance.LoginSevenTbl.data.FindIndex(item => item.id == listItems[i].id);
            if (index < 0)
                continue;

            var configItem = ManagerTemplate<ActivityManager>.instance.LoginSevenTbl.data[index];
            if (!ManagerTemplate<ActivityManager>.instance.SevenLoginCanGetReward(configItem))
                continue;

            currentShowItem = configItem;
            ImgSevenDayEffect.gameObject.SetActive(true);
            break;
        }

        // The reward texture is loaded from Resources under UI/Texture/Activity/ plus the config's
        // resources name.
        TextureSevenDayReward.mainTexture = Resources.Load<Texture>("UI/Texture/Activity/" + currentShowItem.resources);
        TxtRewardHint.text = currentShowItem.describe;

        var goodsItemList = currentShowItem.rewards;
        // Rewards are listed per career. If the player's career has no entry, the method returns
        // early and TxtRewardName keeps its previous text.
        var index2 = goodsItemList.FindIndex(item => item.career == PlayerManager.me.career);
        if (index2 < 0)
            return;

        // Only the first goods item of the career's reward supplies the name.
        TxtRewardName.text = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(currentShowItem.rewards[index2].goods[0].goodsId).name;
    }

    private void GuideHintInit()
    {
        GuideHintShowHandle();
    }

    private void GuideHintShowHandle()
    {
        GuideHintUpdate(GuideType.SelectTarget);
        GuideHintUpdate(GuideType.PerformanceUp);
        GuideHintUpdate(GuideType.ChangeToFightMode);
    }

    private void OnGuideHintUpdate(params object[] args)
    {
        // The event must carry the guide type as its first argument, as an int. Empty or null
        // arguments are ignored.
        if (args.Length <= 0)
            return;
        if (args[0] == null)
            return;
        GuideHintUpdate((GuideType)(int)args[0]);
    }

    public enum GuideType
    {
        SelectTarget,
        PerformanceUp,
        ChangeToFightMode,
    }

    /// <summary>
    /// Each case reads the tip id currently set for that hint in the UI settings and looks it up in
    /// TipsManager. The hint object is active only when a tip exists, and its label is emptied when
    /// none does. The -100 start value is overwritten in every named case.
    /// </summary>
    public void GuideHintUpdate(GuideType guideType)
    {
        var tipsId = -100;
        TipsData tips = null;
        switch (guideType)
        {
            case GuideType.SelectTarget:
                tipsId = SettingManager.instance.uisettingData.SelectTargetHintShowingId;
                tips = ManagerTemplate <TipsManager>.instance.GetData(tipsId);
                SelectTargetGuideHint.SetActive(tips != null);
                TxtSelectTargetGuide.text = tips == null ? string.Empty : tips.content;
                break;
            case GuideType.PerformanceUp:
                tipsId = SettingManager.instance.uisettingData.PerformanceUpShowingId;
                tips = ManagerTemplate<TipsManager>.instance.GetData(tipsId);
                PerformanceUpGuideHint.SetActive(tips != null);
                TxtPerformanceUpGuide.text = tips == null ? string.Empty : tips.content;
                break;
            case GuideType.ChangeToFightMode:
                tipsId = SettingManager.instance.uisettingData.ChangeToFightModeShowingId;
                tips = ManagerTemplate<TipsManager>.instance.GetData(tipsId);
                ChangeToFightModeGuideHint.SetActive(tips != null);
                TxtChangeToFightModeGuide.text = tips == null ? string.Empty : tips.content;
                // An active hint under an inactive parent still would not render, so the parent is
                // switched on as well. Only the immediate parent is checked.
                if (ChangeToFightModeGuideHint.activeSelf)
                {
                    if (ChangeToFightModeGuideHint.transform.parent != null)
                    {
                        if (!ChangeToFightModeGuideHint.transform.parent.gameObject.activeSelf)
                        {
                            ChangeToFightModeGuideHint.transform.parent.gameObject.SetActive(true);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Number of active parentgrid children at the last check. _RepositionParentGrid repositions
    /// only when this changes.
    /// </summary>
    private int activeCount;

    /// <summary>
    /// The clone is not parented here, so the caller places it. The result is null if the template
    /// has no FlyItem component.
    /// </summary>
    public FlyItem creteFlyItem()
    {
        GameObject fObj = UnityEngine.Object.Instantiate(nTempFlyItem);

        return fObj.GetComponent<FlyItem>();
    }

    public void showHurtedTips(bool show)
    {
        hurtedTips.gameObject.SetActive(show);
    }

    /// <summary>
    /// Hiding the chat part also hides an open chat message tip so it is not left showing alone.
    /// Showing it repositions the grid, because its child count changes.
    /// </summary>
    public void ChatGroupShow(bool isShow)
    {
        chatpart.gameObject.SetActive(isShow);

        if (isShow == false)
        {
            if (chatMessageTips.gameObject.activeSelf)
            {
                chatMessageTips.gameObject.SetActive(false);
            }
        }
        else
        {
            parentgrid.Reposition();
        }
    }

    /// <summary>
    /// The clone goes under obj's parent with obj's local position and scale, so it sits exactly
    /// over obj. obj itself is left untouched.
    /// </summary>
    public CommonItemSlot crateItemSlot(GameObject obj)
    {
        GameObject fObj = UnityEngine.Object.Instantiate(nTempItemSlot);
        fObj.transform.parent = obj.transform.parent;
        fObj.transform.localPosition = obj.transform.localPosition;
        fObj.transform.localScale = obj.transform.localScale;
        CommonItemSlot itemSlot = fObj.GetComponent<CommonItemSlot>();

        return itemSlot;
    }

    /// <summary>
    /// Whether the top function group is expanded. OnClickbtnLeft toggles it and passes it to
    /// funcOpenCon.SetTopFunctinInOrNot; it starts as true.
    /// </summary>
    private bool mIsGroupActive = true;

    /// <summary>
    /// Parallel to nKeyUi: nKeyUi[i] is the id for nGameObjectUI[i]. The loop in UpdateUIShow is
    /// bounded by this list's Count, so nKeyUi must be at least as long.
    /// </summary>
    public List<GameObject> nGameObjectUI = new List<GameObject>();

    public List<int> nKeyUi = new List<int>();

    /// <summary>
    /// For every slot whose key matches id, starts the newbie guide "TownUI_" + id anchored on that
    /// slot's object, or on this HUD when the slot is null. For ids 25, 36 and 19, a collapsed top
    /// group is expanded first. A second matching slot finds the group already expanded and does
    /// not toggle it back.
    /// </summary>
    public void UpdateUIShow(byte id)
    {
        for (var i = 0; i < nGameObjectUI.Count; i++)
        {
            if (nKeyUi[i] == id)
            {
                GameObject nUI = nGameObjectUI[i];
                if (nUI == null)
                {
                    nUI = this.gameObject;
                }
                if (!mIsGroupActive)
                {
                    switch (id)
                    {
                        case 25:
                        case 36:
                        case 19:
                            OnClickbtnLeft(null);
                            break;
                        default:
                            break;
                    }
                }
                ManagerTemplate<NewbieGuideManager>.instance.BeginNewbieGuide("TownUI_" + id.ToString(), nUI);
            }
        }
    }

    /// <summary>
    /// Closes the menu through the click handler so RIGHT_MENU_ACTION is dispatched as well.
    /// Nothing happens when the menu is already closed.
    /// </summary>
    public void ResetMainMenu()
    {
        if (isMenuShow)
        {
            OnClickbtnMainMenu(btnMainMenu.gameObject);
        }
    }

    /// <summary>
    /// Style0 undoes whatever the earlier styles recorded. SetToStyle1 starts a fresh
    /// affectedGOList, while SetToStyleArena appends to the current one.
    /// </summary>
    public void SetMainUIStyle(MainUIStyle style)
    {
        mUIStyle = style;
        switch (style)
        {
            case MainUIStyle.Style0:
                ResetMainUI();
                break;
            case MainUIStyle.Style1:
                SetToStyle1();
                break;
            case MainUIStyle.ArenaStyle:
                SetToStyleArena();
                break;
        }
    }

    /// <summary>
    /// Hides Group2 by multiplying its cached position by 1000 instead of deactivating it. Example:
    /// a cached (120, -40, 0) becomes (120000, -40000, 0), and enabling writes (120, -40, 0) back.
    /// </summary>
    public void SetSubMenuGrop2Active(bool isEnable)
    {
        GameObject group2 = subMenuGroup.Group2;
        if (cachedSubMenuButtonGroup2Pos == Vector3.zero)
        {
            cachedSubMenuButtonGroup2Pos = group2.transform.localPosition;
        }
        if (!isEnable)
        {
            group2.transform.localPosition = cachedSubMenuButtonGroup2Pos * 1000.0f;
        }
        else
        {
            group2.transform.localPosition = cachedSubMenuButtonGroup2Pos;
        }
    }

    /// <summary>
    /// For each recorded entry, Group2 first gets its position back. Entries with a null action are
    /// reactivated, and moved entries run their action, which writes the saved position back. The
    /// fixed steps after the loop run on every call, whatever was recorded. Clearing the list at
    /// the end means a second call replays nothing.
    /// </summary>
    private void ResetMainUI()
    {
        foreach (var item in affectedGOList)
        {
            if (item.Key == subMenuGroup.Group2.gameObject)
            {
                SetSubMenuGrop2Active(true);
            }
            if (item.Value == null)
            {
                item.Key.SetActive(true);
            }
            else
            {
                item.Value(item.Key);
            }
        }
        subMenuGroup.gameObject.SetActive(true);
        subMenuGroup.transform.localPosition = cachedSubMenuButtonGroupPos;
        nLeftBT.gameObject.SetActive(true);
        subMenuGroup.HideMiniMap();
        funcOpenCon.CheckOwnFunction();
        achievementTipsPanel.gameObject.SetActive(false);
        affectedGOList.Clear();
    }

    /// <summary>
    /// Group2, the dungeon button and the task shortcut are recorded with null actions, so
    /// ResetMainUI reactivates them. Group2 is also moved back by its own check there. nLeftBT is
    /// not recorded; ResetMainUI turns it on directly.
    /// </summary>
    private void SetToStyle1()
    {
        nLeftBT.gameObject.SetActive(false);
        affectedGOList = new List<KeyValuePair<GameObject, Action<GameObject>>>();
        subMenuGroup.ShowMiniMap();
        SetSubMenuGrop2Active(false);
        affectedGOList.Add(new KeyValuePair<GameObject, Action<GameObject>>(subMenuGroup.Group2, null));
        subMenuGroup.btnMainDun.gameObject.SetActive(false);
        affectedGOList.Add(new KeyValuePair<GameObject, Action<GameObject>>(subMenuGroup.btnMainDun.gameObject, null));
        playerInfoMenuGroup.taskShortcutInfo.gameObject.SetActive(false);
        affectedGOList.Add(new KeyValuePair<GameObject, Action<GameObject>>(playerInfoMenuGroup.taskShortcutInfo.gameObject, null));
    }

    /// <summary>
    /// Every entry goes through _HideView, so each object is shifted by 10000 on all axes and later
    /// returned to the position captured here. The potion button is found under the bottom-right
    /// tween with GetComponentInChildren rather than through the actionButtonGroup field.
    /// </summary>
    private void SetToStyleArena()
    {
        affectedGOList.Add(_HideView(playerInfoMenuGroup.gameObject));
        affectedGOList.Add(_HideView(chatGroup));
        affectedGOList.Add(_HideView(parentgrid.gameObject));
        affectedGOList.Add(_HideTopRight());
        GameObject potionGo = tweenBottomRight.GetComponentInChildren<ActionButtonGroup>().btnPotion.gameObject;
        affectedGOList.Add(_HideView(potionGo));
        affectedGOList.Add(_HideAchievementTipsPanel());
        affectedGOList.Add(_HideExpFindBackView());
    }

    private KeyValuePair<GameObject, Action<GameObject>> _HideView(GameObject go)
    {
        // _HideByMove runs while the pair is being built, so the position is captured before the
        // offset is applied.
        return new KeyValuePair<GameObject, Action<GameObject>>(go, _GetNormalShowAction(_HideByMove(go)));
    }

    /// <summary>
    /// Example: (50, -20, 0) moves to (10050, 9980, 10000), and the method returns (50, -20, 0).
    /// </summary>
    private Vector3 _HideByMove(GameObject go)
    {
        Vector3 originalPos = go.transform.localPosition;
        go.transform.localPosition = originalPos + new Vector3(10000.0f, 10000.0f, 10000.0f);
        return originalPos;
    }

    /// <summary>
    /// Vector3 is a struct, so the lambda keeps its own copy of the position and later moves of the
    /// object do not change what it restores.
    /// </summary>
    private Action<GameObject> _GetNormalShowAction(Vector3 originalPos)
    {
        return e =>
        {
            e.transform.localPosition = originalPos;
        };
    }

    private KeyValuePair<GameObject, Action<GameObject>> _HideTopRight()
    {
        return _HideView(tweenTopRight.gameObject);
    }

    private KeyValuePair<GameObject, Action<GameObject>> _HideAchievementTipsPanel()
    {
        return _HideView(achievementTipsPanel.gameObject);
    }

    private KeyValuePair<GameObject, Action<GameObject>> _HideExpFindBackView()
    {
        return _HideView(expFindView.gameObject);
    }

    private void BtnCancelEscort(GameObject go)
    {
        ContineEscortPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Uses the daily escort data for argument 1 and the scene of that escort's NPC. In the same
    /// map, the player is guided straight to the NPC. Otherwise, only when ChangeScene accepts the
    /// switch are auto tasks and movement cleared and cacheGuildType set to 2. A refused scene
    /// change does nothing beyond closing the panel.
    /// </summary>
    private void BtnContineEscort(GameObject go)
    {
        ContineEscortPanel.gameObject.SetActive(false);
        CfgDailyEscort escortData = ManagerTemplate<EscortManager>.instance.getCurDailyEscortData(1);
        int sceneId = ManagerTemplate<NpcManager>.instance.getNpcData(escortData.npc).sceneId;
        if (MapSceneManager.curMapID == sceneId)
        {
            ManagerTemplate<NpcManager>.instance.GuideToNpcNearPos(escortData.npc);
        }
        else if (ManagerTemplate<PlayerManager>.instance.ChangeScene(sceneId, null, false, false))
        {
            FightManager.CleanAutoTaskAndMove();
            ManagerTemplate<EscortManager>.instance.cacheGuildType = 2;
        }
    }

    private void setEscortContinePanelShow(params object[] args)
    {
        // The first event argument must be a boxed bool.
        bool isShow = (bool)args[0];
        StartCoroutine(YieldOpenContineEscortPanel(isShow));
    }

    /// <summary>
    /// Showing or hiding the panel waits one second. The null test uses Unity's equality, which
    /// also covers a panel destroyed during the wait.
    /// </summary>
    private IEnumerator YieldOpenContineEscortPanel(bool isShow)
    {
        yield return new WaitForSeconds(1);
        if (ContineEscortPanel != null)
        {
            ContineEscortPanel.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// NGUI colour-tag prefixes. OnClickBtnAssist wraps the scene name with greedCol and closes it
    /// with [-].
    /// </summary>
    public string greedCol = "[44fd6c]";
    public string blueCol = "[6bcfff]";
    public string redCol = "[ff4848]";

    // 提示数据
    StringBuilder names = new StringBuilder();
    StringBuilder preFrameNames = new StringBuilder();

    private void Awake()
    {
        // Adapts the UI to the screen aspect in Awake, before Start.
        AspectUtility.AdaptiveUI();
    }

    void OnEnable()
    {
        // OnEnable also runs before Start on the first enable, so the button is correct from the
        // first frame.
        FaceBookBtnUpdate();
    }

    // Use this for initialization
    void Start()
    {
        // The cancel and continue callbacks only hide the panel or start the escort; they do not
        // change state on this HUD.
        ContineEscortPanel.setEvent(BtnCancelEscort, BtnContineEscort);

        // Assigning onClick replaces any handler already set on that listener instead of adding to
        // it.
        Pool.GetComponent<UIEventListener>(this.btnRelogin).onClick = OnClickbtnRelogin;
        Pool.GetComponent<UIEventListener>(this.antiAttack).onClick = OnClickAntiAttack;

        Pool.GetComponent<UIEventListener>(this.nLeftBT).onClick = OnClickbtnLeft;
        Pool.GetComponent<UIEventListener>(this.btnSetting).onClick = OnClickbtnSetting;
        Pool.GetComponent<UIEventListener>(this.btnTeam).onClick = OnClickbtnTeam;

        Pool.GetComponent<UIEventListener>(this.btnFBTeamFlag).onClick = OnClickBtnFBTeam;

        Pool.GetComponent<UIEventListener>(this.btnAssist).onClick = OnClickBtnAssist;
        Pool.GetComponent<UIEventListener>(this.btnDigger).onClick = _OnClickBtnDigger;
        Pool.GetComponent<UIEventListener>(this.btnCall).onClick = _OnClickBtnCall;
        Pool.GetComponent<UIEventListener>(this.btnTreasure).onClick = _OnClickBtnTreasure;
        Pool.GetComponent<UIEventListener>(this.btnTransaction).onClick = this.OnClickBrnTransaction;
        Pool.GetComponent<UIEventListener>(this.btnHiddleAround).onClick = _OnClickBtnHiddleAround;
        Pool.GetComponent<UIEventListener>(this.guildPresentPart).onClick = _OnClickGuildPresentPart;
        Pool.GetComponent<UIEventListener>(this.guildRedPaperPart).onClick = _OnClickGuildRedPaperPart;
        Pool.GetComponent<UIEventListener>(this.BtnSevenDayLogin).onClick = OnClickSevenDayButton;
        Pool.GetComponent<UIEventListener>(this.BtnFaceBook).onClick = OnClickFaceBook;

        ManagerTemplate<RedPointManager>.instance.bindView("FunctionUnit" + 64, this.btnMainMenu.hint);
        swipeTips.SetActive(false);
        // initPlayerInfo must run before updatePlayerInfo, which passes the cached playerData on.
        this.initPlayerInfo();
        // Requires an active object named PlayerJoyStick in the scene.
        GetJoyStick();
        this.updatePlayerInfo(null);
        actionButtonGroup.Refresicon();
        // The chat part's starting position is cached before any layout change.
        orignalChatPos = chatpart.transform.localPosition;
        BindMenuEvent();
        funcOpenCon.BuildFunction();
        UpdateFunctionHint();
        UpdateMapChestUI();
        // Both loops run until this component is destroyed or its object deactivated.
        StartCoroutine(AntiAttackLoop());
        StartCoroutine(CheckSwipeAnimation());
        // Applies the starting expanded state of the top group.
        funcOpenCon.SetTopFunctinInOrNot(mIsGroupActive);
        AspectUtility.AdaptiveSprite(hurtedTips);
        // Paired with MoveMainMenu, which turns UI touch off; touch comes back when the main
        // button tween finishes.
        playmainbtn.onFinished.Add(new EventDelegate(this.PlayAniCallBack));

        // 添加事件监听
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_BTN_DIGGER_STATUS", _OnUpdateBtnDigger);
        // Each listener here has a matching removal in OnDestroy with the same sender, event name
        // and handler, and any new one needs the same.
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_BTN_TREASURE_STATUS", _OnUpdateBtnTreasure);
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_BTN_CHAT_MESSAGE_STATUS", _OnUpdateChatMessageTips);
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_BTN_CALL_STATUS", _OnUpdateBtnCall);
        EventManager.instance.AddEventListener(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_FUNCTION_OPEN_STATE", _CheckFunctionCloseStatus);
        EventManager.instance.AddEventListener(ManagerTemplate<TransactionManager>.instance, "TRANSACTION_ON_GET_OTHER_PLAYER_REQ", OnGetTransactionRequest);
        EventManager.instance.AddEventListener(EventManager.instance, "SHOW_ESCORT_CONTINE_PANEL", setEscortContinePanelShow);

        EventManager.instance.AddEventListener(ManagerTemplate<ActivityManager>.instance, "SEVEN_LOGIN_RESP_UPDATE", OnSevenDayLoginRespUpdate);
        // Level-ups also refresh the seven-day button, so reward claimability is checked again.
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "PLAYER_LEVEL_UP", OnSevenDayLoginRespUpdate);
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "INNER_LEVEL_UP_SUCCEED", OnSevenDayLoginRespUpdate);

        EventManager.instance.AddEventListener(SettingManager.instance, "GUIDE_HINT_EVENT", OnGuideHintUpdate);

        _CheckTreasureStatus();
        // The sprite's width at start is taken as its full length, and SetBatteryLevel scales it
        // from there. It is captured before InvokeRepeating with zero delay fires the first
        // update.
        cachedBatteryIconLength = BatteryIcon.width;
        // updateBatteryLevel
        InvokeRepeating("SetBatteryLevel", 0.0f, 60.0f);

        ManagerTemplate<PlayerManager>.instance.isMailShowingRedPoint();

        // ask for time
        int cmdCode = 20033;
        // Sent once per Start; nothing here waits for the reply.
        TimeActivityInfoReq TimeReq = new TimeActivityInfoReq();
        TimeReq.id = 20;
        ProtocolManager.Send(cmdCode, TimeReq);

        // The time label is set here once.
        timeLabel.text = ColorConst.colorString06 + ManagerTemplate<TimeManager>.instance.GetCurrentTime();

        // Called with no arguments to set the initial button state, followed by the initial guide
        // hints.
        OnSevenDayLoginRespUpdate();
        GuideHintInit();
    }

    /// <summary>
    /// Removes the listeners added in Start so the singletons do not call back into a destroyed
    /// object, including both level-up events.
    /// </summary>
    private void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_BTN_DIGGER_STATUS", _OnUpdateBtnDigger);
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_BTN_TREASURE_STATUS", _OnUpdateBtnTreasure);
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_BTN_CHAT_MESSAGE_STATUS", _OnUpdateChatMessageTips);
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_BTN_CALL_STATUS", _OnUpdateBtnCall);
        EventManager.instance.RemoveEventListener(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_FUNCTION_OPEN_STATE", _CheckFunctionCloseStatus);
        EventManager.instance.RemoveEventListener(ManagerTemplate<TransactionManager>.instance, "TRANSACTION_ON_GET_OTHER_PLAYER_REQ", OnGetTransactionRequest);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SHOW_ESCORT_CONTINE_PANEL", setEscortContinePanelShow);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ActivityManager>.instance, "SEVEN_LOGIN_RESP_UPDATE", OnSevenDayLoginRespUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "PLAYER_LEVEL_UP", OnSevenDayLoginRespUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "INNER_LEVEL_UP_SUCCEED", OnSevenDayLoginRespUpdate);
        EventManager.instance.RemoveEventListener(SettingManager.instance, "GUIDE_HINT_EVENT", OnGuideHintUpdate);
        // Stops the 60-second battery refresh started in Start.
        CancelInvoke("SetBatteryLevel");
        isMenuShow = false;   // the menu goes with this HUD; the next scene's starts with it hidden
    }

    void _OnClickGuildPresentPart(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildPresentGiftsPanel");
    }

    void _OnClickGuildRedPaperPart(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/RedPaper/GuildRedPaperClaimPanel");
    }

    private void UpdateFunctionHint()
    {
        // Refreshes these red points once on start.
        ManagerTemplate<MountManager>.instance.UpdateRedPoint();
        ManagerTemplate<LuckyRewardManager>.instance.UpdateRedPoint();
    }

    // Update is called once per frame
    void Update()
    {
        // Repositions parentgrid on every frame whose frame count is divisible by 3 (e.g. frames
        // 3, 6, 9), whether or not anything changed.
        if (Time.frameCount % 3 == 0)
        {
            this.parentgrid.Reposition();
        }
    }
    /// <summary>
    /// 只有在有显示变化的时候才更新grid
    /// </summary>
    private void _RepositionParentGrid()
    {
        // Counts the active children. With none active it returns before touching activeCount.
        // Otherwise it repositions only when the count differs from last time: e.g. going from 4
        // to 3 active children causes one reposition, and a later 3 causes none.
        int count = 0;
        for (int i = 0; i < parentgrid.transform.childCount; i++)
        {
            if (parentgrid.transform.GetChild(i).gameObject.activeSelf)
            {
                count++;
            }
        }
        if (count == 0)
        {
            return;
        }
        if (activeCount != count)
        {
            activeCount = count;
            this.parentgrid.Reposition();
        }
    }

    /// <summary>
    /// Capacity value treated as full; GetBatteryLevel also returns it when reading fails.
    /// </summary>
    private int fullBatteryLevel = 100;
    public UISprite BatteryIcon;
    private int cachedBatteryIconLength = 0;
    /// <summary>
    /// Example: level 45 with a cached width of 80 gives p = 0.45 and a width of 36. Clamp01 keeps
    /// readings above 100 or below 0 within [0, full width].
    /// </summary>
    private void SetBatteryLevel()
    {
        int batteryLevel = GetBatteryLevel();
        float p = (float)batteryLevel / fullBatteryLevel;
        p = Mathf.Clamp01(p);
        BatteryIcon.width = (int)(cachedBatteryIconLength * p);
    }

    private int GetBatteryLevel()
    {
        try
        {
            // Reads the Linux power-supply capacity file. int.Parse accepts the trailing newline
            // such files end with, because trailing whitespace is allowed by default.
            string inin = System.IO.File.ReadAllText("/sys/class/power_supply/battery/capacity");
            return int.Parse(inin);
        }
        catch (Exception e)
        {
            JZLog.LogError("Failed to read battery power; " + e.Message);
            return fullBatteryLevel;
        }
    }

    /// <summary>
    /// Hides the button and starts the 300-second cooldown before checking anything, so the
    /// cooldown runs even when there is no response or the scene is refused. Only the four listed
    /// scene types are accepted. The level and power flags start true, and the last condition of
    /// each kind decides its flag. Level is checked first, so when both fail only the level message
    /// appears.
    /// </summary>
    private void OnClickBtnAssist(GameObject ob)
    {
        inAssistCD = true;
        btnAssist.gameObject.SetActive(false);
        StartCoroutine(BtnAssistCDTimes());
        if (ManagerTemplate<FightManager>.instance.AllyBUAtkResp != null)
        {
            Config.SceneTemplate scenes = ManagerTemplate<MapSceneManager>.instance.getMapInfo(ManagerTemplate<FightManager>.instance.AllyBUAtkResp.scene_id);
            bool lvIsEnough = true;
            bool poterIsEnough = true;
            bool typeIs8Or1 = false; 
            string tip = "你的小伙伴在\n" + greedCol + scenes.sceneName + "[-]\n受到攻击，请立即前往支援";
            switch (scenes.sceneType)
            {
                case (int)EnumSceneType.CitySafe:
                case (int)EnumSceneType.EventSpace:
                case (int)EnumSceneType.GuildManor:
                case (int)EnumSceneType.DefGuildAttack:
                    typeIs8Or1 = true;
                    break;
                default:
                    typeIs8Or1 = false;
                    JZLog.LogError("其他场景类型不允许跳转");
                    break;
            }

            if (typeIs8Or1)
            {
                for (int j = 0; j < scenes.enterCond.Count; j++)
                {
                    switch (scenes.enterCond[j].conditionType)
                    {
                        case (int)EnumSceneConditionType.Level:
                            lvIsEnough = ManagerTemplate<PlayerManager>.instance.isLevelEnough(scenes.enterCond[j].conditionParam);
                            break;
                        case (int)EnumSceneConditionType.Power:
                            poterIsEnough = ManagerTemplate<PlayerManager>.instance.isPowerEnough(scenes.enterCond[j].conditionParam);
                            break;
                    }
                }
                if (lvIsEnough)
                {
                    if (poterIsEnough)
                    {
                        // The panel is filled in and given its enter callback before
                        // SetActive(true), so it appears already populated.
                        GameObject go = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ChangeSecenePanel/ChangeSecenePanel", false);
                        ChangeSecenePanel changeSceneTip = go.GetComponent<ChangeSecenePanel>();
                        changeSceneTip.SetInfo(scenes.sceneName, tip, string.Empty);
                        changeSceneTip.EnterDelegate = this.EnterToChangeSecene;
                        go.SetActive(true);
                    }
                    else
                    {
                        TipsManager.ShowTip("战力不足");
                    }
                }
                else
                {
                    TipsManager.ShowTip("等级不足");
                }
            }
        }
    }

    /// <summary>
    /// Reads AllyBUAtkResp when the player confirms, so the request uses whatever response is
    /// current at that moment.
    /// </summary>
    private void EnterToChangeSecene()
    {
        SupportAllyReq req = new SupportAllyReq();
        req.id = ManagerTemplate<FightManager>.instance.AllyBUAtkResp.id;
        req.scene_id = ManagerTemplate<FightManager>.instance.AllyBUAtkResp.scene_id;
        ProtocolManager.instance.SendMessage(CommandCode.SUPPORT_ALLY_REQ, req);
    }

    private IEnumerator BtnAssistCDTimes()
    {
        yield return new WaitForSeconds(300);
        inAssistCD = false;
    }

    /// <summary>
    /// Shows the button unless assist is cooling down. Inside the 20–50 second request window, only
    /// a different type than last time gets through. The tween component is added on first use and
    /// reset to replay afterwards. Type 1 gets one label and every other type the other. Each show
    /// starts its own ReqCDTime. Example: shown at t=0, hidden at 20, window until 50; the same
    /// type at t=30 is ignored, another type at t=30 is shown.
    /// </summary>
    public void ReqAssist()
    {
        byte type = ManagerTemplate<FightManager>.instance.AllyBUAtkResp.type;
        if (inAssistCD == false)
        {
            if (inReqCD == false || (inReqCD == true && lastReqType != type))
            {
                btnAssist.gameObject.SetActive(true);
                YieldTweener scale = btnAssist.gameObject.GetComponent<YieldTweener>();
                if (null == scale)
                {
                    scale = btnAssist.gameObject.AddComponent<YieldTweener>();
                }
                else
                {
                    scale.Reset2();
                }

                if (type == 1)
                {
                    txtAssist.text = "援助";
                }
                else
                {
                    txtAssist.text = "协助";
                }
                StartCoroutine(ReqCDTime());
                lastReqType = type;
            }
        }
    }

    /// <summary>
    /// For the first 20 seconds inReqCD stays false, so any request can show the button again and
    /// start another timer.
    /// </summary>
    private IEnumerator ReqCDTime()
    {
        yield return new WaitForSeconds(20);

        inReqCD = true;
        btnAssist.gameObject.SetActive(false);

        yield return new WaitForSeconds(30);

        inReqCD = false;
    }

    void OnClickbtnTeam(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel");
    }

    void OnClickBtnFBTeam(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/FloorPanel", panelParam: "3");
    }

    void OnClickbtnSetting(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Setting/SettingPanel", true, string.Empty, 1);
    }

    /// <summary>
    /// Polls once a second. When the swipe flag is set, it is cleared at once and the loop pauses
    /// three seconds, so a flag set during that pause is cleared only on the next pass.
    /// </summary>
    private IEnumerator CheckSwipeAnimation()
    {
        while (true)
        {
            while (!ManagerTemplate<PlayerInputManager>.instance.isSwipeAnimationing)
            {
                yield return new WaitForSeconds(1);
            }
            ManagerTemplate<PlayerInputManager>.instance.isSwipeAnimationing = false;
            yield return new WaitForSeconds(3);
        }
    }

    /// <summary>
    /// The state icon rotates over 0.3 seconds, to 0 degrees when expanded and to -135 degrees
    /// about Z when collapsed.
    /// </summary>
    void OnClickbtnLeft(GameObject go)
    {
        this.mIsGroupActive = !mIsGroupActive;

        if (mIsGroupActive)
        {
            TweenRotation.Begin(nLeftBT_stateIcon.gameObject, 0.3f, Quaternion.Euler(Vector3.zero));
        }
        else
        {
            TweenRotation.Begin(nLeftBT_stateIcon.gameObject, 0.3f, Quaternion.Euler(new Vector3(0, 0, -135f)));
        }
        this.funcOpenCon.SetTopFunctinInOrNot(this.mIsGroupActive);
    }

    /// <summary>
    /// The button hides at once. The 3-second cooldown starts only after a target is found and the
    /// skill sent; on an early return the cooldown flag is cleared again.
    /// </summary>
    void OnClickAntiAttack(GameObject go)
    {
        isInReAttackCD = true;
        this.antiAttack.gameObject.SetActive(false);
        ManagerTemplate<FightManager>.instance.RebuildEnemyList();
        if (ManagerTemplate<FightManager>.instance.fightBackList.Count == 0)
        {
            FightManager.EnableFightBack = false;
            isInReAttackCD = false;
            return;
        }
        FightManager.CleanAutoTaskAndMove();
        FightManager.EnableFightBack = true;
        GameObject player = ManagerTemplate<FightManager>.instance.FindTarget(true);
        if (player == null)
        {
            isInReAttackCD = false;
            return;
        }
        ManagerTemplate<FightManager>.instance.SetSelectedAvatar(player.GetComponent<PlayerVO>());
        PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME, new List<int> { (int)SkillOperationType.UseSkillByIndex, FightManager.USESKILLTYPE_FIGHTBACK }, "USE_SKILL_BY_INDEX");
        StartCoroutine(ReAttackCD());
    }

    IEnumerator ReAttackCD()
    {
        yield return new WaitForSeconds(3);
        isInReAttackCD = false;
    }

    /// <summary>
    /// Waits one frame, then every half second drops expired entries and hides the button when no
    /// fight-back entry is visible in the scene. Passes during cooldown, or while the selected
    /// target is the single fighting enemy, are skipped. The tween plays only when the flag changes
    /// from the last pass, and skipped passes reset lastFlag, so the next qualifying pass plays it
    /// again.
    /// </summary>
    IEnumerator AntiAttackLoop()
    {
        bool lastFlag = false;
        // The tween component is looked up once and reused on every pass.
        UIPlayTween tween = this.antiAttack.GetComponent<UIPlayTween>();
        yield return 0;
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            try
            {
                _ClearTimeOutEnemy();
                if (ManagerTemplate<FightManager>.instance.fightBackList.Count == 0 || _HaveCanSeeFightBackPlayer() == false)
                {
                    FightManager.EnableFightBack = false;
                    if (this.antiAttack.gameObject.activeInHierarchy)
                        this.antiAttack.gameObject.SetActive(false);
                    lastFlag = false;
                    continue;
                }

                bool isenemy = _IsEnemy(ManagerTemplate<FightManager>.instance.selectedTargetVO);
                if (isInReAttackCD || (isenemy && ManagerTemplate<FightManager>.instance.IsFightingState))
                {
                    lastFlag = false;
                    continue;
                }
                bool flag;
                if (!isenemy && ManagerTemplate<FightManager>.instance.fightBackList.Count != 0)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
                int tweenGroup;
                if (flag)
                    tweenGroup = 201;
                else
                    tweenGroup = 202;
                if (flag != lastFlag)
                {
                    tween.tweenGroup = tweenGroup;
                    tween.Play(true);
                }
                lastFlag = flag;
            }
            catch (Exception e)
            {
                JZLog.LogError("===========re attack error:" + e.Message + ":" + e.StackTrace);
            }
        }
    }

    /// <summary>
    /// True as soon as any fight-back id has Player avatar data in the current map; the order of
    /// the scan does not affect the result.
    /// </summary>
    private bool _HaveCanSeeFightBackPlayer()
    {
        for (int i = ManagerTemplate<FightManager>.instance.fightBackList.Count - 1; i >= 0; i--)
        {
            MapAvatarData data = ManagerTemplate<MapSceneManager>.instance.getAvatarData(ManagerTemplate<FightManager>.instance.fightBackList[i].id, PlayerData.PlayerType.Player);
            if (data != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only when vo is in the fight-back list, the player is in fighting state, and the list
    /// holds exactly one entry. Example: two entries, one of them the selected player, gives false.
    /// </summary>
    private bool _IsEnemy(PlayerVO vo)
    {
        bool isEnemy = false;
        if (null != vo)
        {
            for (int i = ManagerTemplate<FightManager>.instance.fightBackList.Count - 1; i >= 0; i--)
            {
                if (ManagerTemplate<FightManager>.instance.fightBackList[i].id == vo.playerID)
                {
                    isEnemy = true;
                    break;
                }
            }
        }
        return isEnemy && ManagerTemplate<FightManager>.instance.IsFightingState && ManagerTemplate<FightManager>.instance.fightBackList.Count == 1;
    }

    /// <summary>
    /// Both loops run backward, so RemoveAt does not shift entries that are still to be checked.
    /// Null enemies and entries whose time is earlier than the current server second are removed;
    /// an entry equal to the current second stays.
    /// </summary>
    private void _ClearTimeOutEnemy()
    {
        for (int i = ManagerTemplate<FightManager>.instance.EnemyList.Count - 1; i >= 0; i--)
        {

            if (ManagerTemplate<FightManager>.instance.EnemyList[i] == null)
            {
                ManagerTemplate<FightManager>.instance.EnemyList.RemoveAt(i);
            }
            else if (ManagerTemplate<FightManager>.instance.EnemyList[i].reAttackTime < ManagerTemplate<TimeManager>.instance.CurServerTimeSec())
            {
                ManagerTemplate<FightManager>.instance.EnemyList.RemoveAt(i);
            }
        }
        for (int i = ManagerTemplate<FightManager>.instance.fightBackList.Count - 1; i >= 0; i--)
        {
            if (ManagerTemplate<FightManager>.instance.fightBackList[i].time < ManagerTemplate<TimeManager>.instance.CurServerTimeSec())
            {
                ManagerTemplate<FightManager>.instance.fightBackList.RemoveAt(i);
            }
        }
    }


    /// <summary>
    /// True only when the enemy list is non-empty and lastBeAttackedTime holds a value other than
    /// -1.
    /// </summary>
    bool CanReAttack()
    {
        if (ManagerTemplate<FightManager>.instance.EnemyList.Count <= 0)
        {
            return false;
        }

        if (ManagerTemplate<FightManager>.instance.lastBeAttackedTime != -1L)
        {
            return true;
        }
        return false;
    }

    void OnClickbtnRelogin(GameObject go)
    {
        // Relogin goes through the state machine with the PreGameState.Relogin argument and a 0.1
        // value.
        StateMachine.Instance.Init<PreGameState>(PreGameState.Relogin, 0.1f);
    }

    public void LoadScene()
    {
        // The guide is keyed by the current scene id and anchored on the first skill button, so
        // btnSkillList must not be empty.
        ManagerTemplate<NewbieGuideManager>.instance.BeginNewbieGuide(ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId.ToString(), this.actionButtonGroup.btnSkillList[0].gameObject);
        if (MapSceneManager.IsInGuildManorScene)
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/AreaFightInfoView");

        UpdateMapChestUI();
    }

    public void UpdateMapChestUI()
    {
        // The true argument makes GetComponentInChildren include inactive children, so the chest
        // view updates even while hidden.
        GetComponentInChildren<ActivityMapChestInfoView>(true).UpdateInfo(ManagerTemplate<MapChestManager>.instance.mapChestActivity);
    }

    private void initPlayerInfo()
    {
        playerData = PlayerManager.me;
    }


    private void GetJoyStick()
    {
        // GameObject.Find returns only active objects; if it returns null, the GetComponent call
        // on the next line throws.
        GameObject go = GameObject.Find("PlayerJoyStick");
        EasyJoystick joystick = go.GetComponent<EasyJoystick>();
        ManagerTemplate<UIManager>.instance.JoyStick = joystick;
    }

    private void updatePlayerInfo(params object[] args)
    {
        playerInfoMenuGroup.updatePlayerInfo(playerData);
    }

    private void BindMenuEvent()
    {
        Pool.GetComponent<UIEventListener>(this.btnMainMenu).onClick = OnClickbtnMainMenu;

        Pool.GetComponent<UIEventListener>(this.btnPlayerICON).onClick = OnClickbtnPlayerICON;
    }

    void OnClickbtnMainMenu(GameObject go)
    {
        // RIGHT_MENU_ACTION carries isMenuShow after the toggle, i.e. the menu's new state.
        MoveMainMenu(!isMenuShow);
        FitScreen();
        EventManager.instance.DispatchEvent(ManagerTemplate<DungeonsManager>.instance, "RIGHT_MENU_ACTION", isMenuShow);
    }

    void OnClickbtnPlayerICON(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel", panelParam: "0");
    }

    /// <summary>
    /// Touch stays off until PlayAniCallBack runs. Opening activates the menu group, stops any
    /// pending hide countdown and parks the sub-menu and action groups at disappearPos. Closing
    /// starts a three-second hide only when no countdown is running and the group is active, then
    /// restores both groups to their cached positions.
    /// </summary>
    public void MoveMainMenu(bool direction)
    {
        UIUtil.SetUICameraTouchEnable(false);
        playmainbtn.Play(direction);
        tweenTopRight.Play(direction);
        tweenBottomRight.Play(direction);
        scrollMain.ResetPosition();
        if (direction)
        {
            mainMenuGroup.gameObject.SetActive(true);

            mIsShow = false;
            isMenuShow = true;
            subMenuGroup.transform.localPosition = disappearPos;
            actionButtonGroup.transform.localPosition = disappearPos;
        }
        else
        {
            if (!mIsShow && mainMenuGroup.gameObject.activeSelf)
            {
                StartCoroutine(PlayerShow());
            }
            isMenuShow = false;
            subMenuGroup.transform.localPosition = cachedSubMenuButtonGroupPos;
            actionButtonGroup.transform.localPosition = cachedActionButtonGroupPos;
        }
    }

    /// <summary>
    /// 主菜单play动画之后的回调
    /// </summary>
    private void PlayAniCallBack()
    {
        UIUtil.SetUICameraTouchEnable(true);
    }

    /// <summary>
    /// Subtracts each frame's deltaTime from 3 and deactivates the menu group once the total
    /// reaches zero or below.
    /// </summary>
    private IEnumerator PlayerShow()
    {
        mIsShow = true;
        float totalTime = TimeFullCount;
        while (mIsShow)
        {
            totalTime -= Time.deltaTime;
            if (totalTime <= 0)
            {

                mainMenuGroup.gameObject.SetActive(false);
                mIsShow = false;
            }
            yield return 0;
        }


    }

    public void CloseFBBT()
    {
        // Passes straight to DungeonsManager.
        ManagerTemplate<DungeonsManager>.instance.PlayOuitDungeonBT();
    }

    public void FitScreen()
    {
        AspectUtility.AdaptiveUI();
    }

    /// <summary>
    /// Notifies whichever watchers are assigned. Any auto-attack change then hides the digger
    /// button and closes the treasure progress panel if it is open.
    /// </summary>
    public void UpdateAutoATKState()
    {
        if (actionButtonGroup != null)
        {
            actionButtonGroup.OnAutoATKStateChange();
        }

        if (autoATKStateWatcher != null)
        {
            autoATKStateWatcher.OnAutoATKStateChange();
        }
        btnDigger.gameObject.SetActive(false);
        Panel progressPanel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyActivity/TreasureMap/ProgressPanel");
        if (progressPanel != null)
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyActivity/TreasureMap/ProgressPanel", true);
        }
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Waits one frame, then shows the flag with the member count. The full-team animation plays
    /// only at exactly 3 members with team_pos 1. With no members the flag is left as it is.
    /// </summary>
    IEnumerator FBTeamFlagUpdate()
    {
        yield return null;
        if (ManagerTemplate<DungeonsManager>.instance.nPlayerTeamMemberInfoList.Count > 0)
        {
            btnFBTeamFlag.gameObject.SetActive(true);
            txtFBTeamCount.text = string.Empty + ManagerTemplate<DungeonsManager>.instance.nPlayerTeamMemberInfoList.Count;

            teamFullAnimation.SetActive(ManagerTemplate<DungeonsManager>.instance.nPlayerTeamMemberInfoList.Count == 3 && ManagerTemplate<DungeonsManager>.instance.nMyTeamInfo.team_pos == 1);
        }
    }

    public void Team2MembersInfo()
    {
        StartCoroutine(FBTeamFlagUpdate());
    }

    #region 采集图标
    /// <summary>
    /// 更新是否有可以采集的怪物
    /// </summary>
    /// <param name="args"></param>
    private void _OnUpdateBtnDigger(params object[] args)
    {
        // The first argument must be a bool. Null or empty arguments leave the button unchanged.
        if (args != null && args.Length > 0)
        {
            var isShow = (bool)args[0];
            btnDigger.gameObject.SetActive(isShow);
        }
    }
    #endregion

    #region 呼唤
    /// <summary>
    /// 更新呼唤按钮状态
    /// </summary>
    /// <param name="args"></param>
    private void _OnUpdateBtnCall(params object[] args)
    {
        // While the DAILY_2971 function is closed, call-status events are ignored entirely.
        if (!ManagerTemplate<PlayerManager>.instance.isOpenUI((byte)EnumOpenUI.DAILY_2971))
        {
            return;
        }

        if (args != null && args.Length > 0)
        {
            var isShow = (bool)args[0];
            btnCall.gameObject.SetActive(isShow);
        }
    }
    #endregion

    #region 聊天
    private void _OnUpdateChatMessageTips(params object[] args)
    {
        // Only turns the tip on, and only while the chat part is active; nothing here turns it
        // off. SetData runs either way, and gets null when args[0] is not ChatData.
        if (!chatMessageTips.gameObject.activeSelf)
        {
            chatMessageTips.gameObject.SetActive(1 == 1 && chatpart.gameObject.activeSelf);
        }
        var chatData = args[0] as ChatData;
        chatMessageTips.SetData(chatData);
    }
    #endregion

    #region 寻宝图
    /// <summary>
    /// 更新寻宝图可以使用的状态
    /// </summary>
    /// <param name="args"></param>
    private void _OnUpdateBtnTreasure(params object[] args)
    {
        if (args != null && args.Length > 0)
        {
            var isShow = (bool)args[0];
            btnTreasure.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 检查一下当前的寻宝图状况
    /// </summary>
    private void _CheckTreasureStatus()
    {
        bool isShow = !(null == ManagerTemplate<NewActivityManager>.instance.currentTreasure);
        //如果拥有寻宝图，则显示出吧
        btnTreasure.gameObject.SetActive(isShow);
    }
    #endregion

    private void _OnClickBtnCall(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/FloorPanel", panelParam: "7");
    }

    /// <summary>
    /// Hides the button and clears auto-attack. The progress panel is moved under the player view's
    /// parent at the player's local position, so the bar follows the character. The timer runs for
    /// data.time, and on completion sends FINISH_FIND_TREASURE_REQ with no body.
    /// </summary>
    private void _OnClickBtnDigger(GameObject go)
    {
        btnDigger.gameObject.SetActive(false);
        FightManager.CleanAutoATKState();
        var data = ManagerTemplate<NewActivityManager>.instance.currentTreasure;
        var progressPanelGo = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/TreasureMap/ProgressPanel");
        var progressPanel = UIUtil.GetComponent<ProgressPanel>(progressPanelGo);
        progressPanel.gameObject.transform.parent = ManagerTemplate<PlayerManager>.instance.playerView.transform.parent;
        progressPanel.gameObject.transform.localPosition = ManagerTemplate<PlayerManager>.instance.playerView.transform.localPosition;
        progressPanel.StartTimer(data.time, () =>
        {
            ProtocolManager.Send(CommandCode.FINISH_FIND_TREASURE_REQ, null);
        });
    }

    private void _OnClickBtnTreasure(GameObject go)
    {
        var panelGo = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/TreasureMap/TreasureMapPanel");
        var panel = panelGo.GetComponent<TreasureMapPanel>();
        // The map view is refreshed only when the opened object has a TreasureMapPanel.
        if (null != panel)
        {
            panel.treasureMapView.UpdateInfo();
        }
    }
    private void OnClickBrnTransaction(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Transaction/TransactionRequestPanel");
    }
    /// <summary>
    /// The button is shown while at least one transaction request is pending and hidden otherwise.
    /// </summary>
    private void OnGetTransactionRequest(params object[] args)
    {
        //将其隐藏
        if (ManagerTemplate<TransactionManager>.instance.RequestInfoResps.Count < 1)
        {
            btnTransaction.gameObject.SetActive(false);
            return;
        }
        btnTransaction.gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles the hide flag, the eye sprite and the tip. Because &amp;&amp; binds tighter than ||,
    /// the filter affects other players and mounts that are not the player's own pet. Then, if the
    /// performance hint is showing the guide tip id, the setting is set to 0 and that hint is
    /// refreshed.
    /// </summary>
    private void _OnClickBtnHiddleAround(GameObject go)
    {
        if (ManagerTemplate<PlayerManager>.instance.IsHIddleAround)
        {
            TipsManager.ShowTip(5612);
            ManagerTemplate<PlayerManager>.instance.IsHIddleAround = false;
            btnHiddleAround.normalSprite = "eye";
            var allPlayer = ManagerTemplate<MapAvatarManager>.instance.getScenePlayers(true);
            foreach (var item in allPlayer)
            {
                if (item.PlayerVO.type == PlayerData.PlayerType.Player && !ManagerTemplate<PlayerManager>.instance.isMe(item.PlayerVO) || (item.PlayerVO.type == PlayerData.PlayerType.Mount && !ManagerTemplate<PetManager>.instance.IsMyPet(item.PlayerVO)))
                {
                    item.PlayerView.setPartActive(true);
                }
            }
        }
        else
        {
            TipsManager.ShowTip(5611);
            ManagerTemplate<PlayerManager>.instance.IsHIddleAround = true;
            btnHiddleAround.normalSprite = "eye1";
            var allPlayer = ManagerTemplate<MapAvatarManager>.instance.getScenePlayers(true);
            foreach (var item in allPlayer)
            {
                if (item.PlayerVO.type == PlayerData.PlayerType.Player && !ManagerTemplate<PlayerManager>.instance.isMe(item.PlayerVO) || (item.PlayerVO.type == PlayerData.PlayerType.Mount && !ManagerTemplate<PetManager>.instance.IsMyPet(item.PlayerVO)))

                {
                    item.PlayerView.setPartActive(false);
                }
            }
        }

        if (SettingManager.instance.uisettingData.PerformanceUpShowingId != TipsManager.GuidePerformenUpTipsId)
        {
            return;
        }
        SettingManager.instance.uisettingData.PerformanceUpShowingId = 0;
        GuideHintUpdate(GuideType.PerformanceUp);
    }

    void _CheckFunctionCloseStatus(params object[] args)
    {
        // Forwards the open-state event to funcOpenCon.
        funcOpenCon.CheckFunctionCloseStatus();
    }
}
