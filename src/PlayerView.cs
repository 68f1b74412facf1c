/*
 * Draws one map avatar (player, monster, NPC, mount or escort) from its PlayerVO, built from a
 * header, a shadow, a body part, optional weapon, mount and wing sub-parts, a strengthen halo and
 * a target ring. Init builds the header, shadow and buffs, and it builds the body right away only
 * when the outlook is shown immediately. Otherwise Update builds the body later and applies one
 * queued outlook entry per frame through UpdatePlayerOutLook. That method dispatches on the
 * property id, and for mounts it moves the body, shadow, wing and header through setUpMount and
 * setDownMount. Reset tears the parts down and sets IsReseted, which makes the depth, colour and
 * transform accessors inert until Init runs again.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;
/// <summary>
/// Shares its parts with the factory-created IAvatarPart objects, and keeps the flags below to
/// track where it is in the Init, Update, PlayerDead and Reset cycle.
/// </summary>
public class PlayerView : MonoBehaviour, IMapDepth
{
    /// <summary>
    /// The body's local position is moved by the mount logic; OriginalBodyPos, captured in Awake,
    /// is the resting position it returns to.
    /// </summary>
    public GameObject body;
    /// <summary>
    /// The shadow is hidden whenever a strengthen halo exists, and setMountShadow mirrors its x
    /// offset by facing.
    /// </summary>
    public GameObject shadow;
    public GameObject header;
    /// <summary>
    /// Init places this at mid-body height, and the pooled hit effect for Player avatars is
    /// parented to it.
    /// </summary>
    public GameObject hitObj;
    /// <summary>
    /// Must be assigned before Init; nearly every method dereferences it without a null check.
    /// </summary>
    public PlayerVO playerVO;

    /// <summary>
    /// Owns the facing and action state; ChangeAction, the direction checks and the idle/walk
    /// queries all delegate here.
    /// </summary>
    public PlayerAnimationContoller AniControl;

    /// <summary>
    /// Created once by PlayerViewFactory for the avatar type and reused across Reset and Init; it
    /// is initialised again on each Init.
    /// </summary>
    private IAvatarHeader avatarHeader;
    public IAvatarHeader AvatarHeader
    {
        get
        {
            return avatarHeader;
        }
    }
    /// <summary>
    /// Only the body part survives Reset. The weapon, mount and wing parts are nulled there and
    /// recreated lazily by UpdatePlayerOutLook.
    /// </summary>
    private IAvatarPart AvatarBodyPart;
    private IAvatarPart AvatarWeaponPart;
    private IAvatarPart AvatarMountPart;
    private IAvatarPart AvatarWingPart;

    //玩家下面的碰撞盒。
    private BoxCollider selectBox;

    private PlayerHitedEffect hitedEffect;

    /// <summary>
    /// These three numbers drive all layout below. Shadow y is -2, the body centre sits 65 units
    /// above the shadow, and config sizes are scaled by 0.65 into scene units.
    /// </summary>
    private float shadowYPos = -2;
    private float centerToShadowDistance = 65;
    private float realToSceneScale = 0.65f;
    /// <summary>
    /// The body's editor-set local position, captured before any mount offset is applied.
    /// </summary>
    private Vector3 OriginalBodyPos;

    //玩家头部状态图标
    private UISprite _badgeImg;
    private NumberEffectView numberEffectView;
    private Vector3 hitPosition;

    public UISprite npcTaskHint;

    /// <summary>
    /// Guards the one-time lazy body build in Update; Reset clears it so the body is rebuilt after
    /// reuse.
    /// </summary>
    private bool isBodyInit;
    /// <summary>
    /// Set by PlayerDead and cleared by Init. While it is set, getTransform and parentObj return
    /// null.
    /// </summary>
    private bool IsDead;
    /// <summary>
    /// Set by Reset and cleared by Init. While it is set, setAlpha, SetBodyColor, setDepth and the
    /// transform accessors do nothing or return early.
    /// </summary>
    private bool IsReseted;
    /// <summary>
    /// Set partway through Init and never cleared in this class. UpdatePlayerOutLook, setPartActive
    /// and Reset all require it.
    /// </summary>
    private bool IsInited;

    public void SetHurtNumberView(NumberEffectView numberEffectView)
    {
        this.numberEffectView = numberEffectView;
    }

    // Use this for initialization
    void Awake()
    {
        // Read before anything can move the body, so InitBodyView and setDownMount can restore the
        // unmounted position.
        OriginalBodyPos = body.transform.localPosition;
        // May be null; Init checks before sizing it to the body.
        selectBox = GetComponent<BoxCollider>();
        
        // Only views with a task hint sprite register the cross-fight listener. OnDestroy applies
        // the same test, so registration and removal stay paired.
        if (npcTaskHint == null)
        {
            return;
        }
        npcTaskHint.gameObject.SetActive(false);
        EventManager.instance.AddEventListener(EventManager.instance, "ENTER_CROSS_FIGHT_SCENE", UpdateHead, false, false);
    }

    /// <summary>
    /// 头顶血量条显示和隐藏事件
    /// </summary>
    /// <param name="args"></param>
    void OnSelectBoss(params object[] args)
    {
        // args[0] must be a long id and args[1] a bool; other types make these casts throw.
        long targetId = (long)args[0];
        bool isSusspend = (bool)args[1];
        // Acts only when the event targets this avatar and its header is a MonsterHeader; other
        // header types ignore the event.
        if (targetId == playerVO.playerID)
        {
            MonsterHeader monHeader = avatarHeader as MonsterHeader;
            if (null != monHeader)
            {
                monHeader.gameObject.SetActive(isSusspend);
            }
        }
    }


    void Update()
    {
        // Runs only for avatars whose outlook was not built in Init.
        if (playerVO != null && !playerVO.isImmediatelyShowOutLook())
        {
            if (false == isBodyInit)
            {
                isBodyInit = true;
                InitBodyView();
            }
            if (playerVO.PreRenderOutLookList.Count > 0)
            {
                // The break makes the loop handle only the last queued entry per frame, then
                // remove it. For example, three queued entries take three frames and are applied
                // from the highest index down. An entry is removed even when UpdatePlayerOutLook
                // ignores it.
                for (int i = playerVO.PreRenderOutLookList.Count - 1; i >= 0; i--)
                {
                    UpdatePlayerOutLook(playerVO.PreRenderOutLookList[i]);
                    playerVO.PreRenderOutLookList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Remembers the anchor already written into the hint tween, so its from/to y values (50 and
    /// 60) are set only once.
    /// </summary>
    private int _anchorY;

    void UpdateHead(params object[] args)
    {
        avatarHeader.UpdatePlayerName(string.Empty);
    }

    void UpdateTaskHint(params object[] args)
    {
        // Shown first and hidden again at the end if no task qualifies.
        npcTaskHint.gameObject.SetActive(true);

        if (_anchorY != 50)
        {
            _anchorY = 50;
            TweenPosition tween = npcTaskHint.gameObject.GetComponent<TweenPosition>();
            if (tween != null)
            {
                tween.from.y = _anchorY;
                tween.to.y = _anchorY + 10;
            }
        }

        // Scans this NPC's tasks on the current map, and the first qualifying entry picks the
        // sprite. COMPLETE and ACCEPTABLE qualify at once. ACCEPTED qualifies only when this NPC
        // is the task's delivery target, or when the task config is missing.
        List<TaskInfo> list = ManagerTemplate<TaskManager>.instance.GetTaskInfoByNpc((int)MapSceneManager.curMapID, (int)playerVO.ConfigID);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].status == (int)TaskManager.TaskState.COMPLETE)
            {
                npcTaskHint.spriteName = "Z_zjm_wenhao";
                return;
            }
            if (list[i].status == (int)TaskManager.TaskState.ACCEPTABLE)
            {
                npcTaskHint.spriteName = "Z_zjm_gantan";
                return;
            }
            if (list[i].status == (int)TaskManager.TaskState.ACCEPTED)
            {
                Taskcfg taskcfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(list[i].tid);
                if (taskcfg != null && playerVO.ConfigID != taskcfg.deliveryTarget.npcId)
                {
                    continue;
                }
                npcTaskHint.spriteName = "Z_zjm_wenhao1";
                return;
            }
        }
        // Reached only when no task matched any of the three states.
        npcTaskHint.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (npcTaskHint != null)
        {
            // Same condition as the registration in Awake.
            EventManager.instance.RemoveEventListener(EventManager.instance, "ENTER_CROSS_FIGHT_SCENE", UpdateHead);
        }
    }

    void OnDisable()
    {
        // Only NPC views register UPDATE_TASK_LIST (at the end of Init), so only they remove it
        // here.
        if (playerVO.type != PlayerData.PlayerType.NPC)
        {
            return;
        }
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_TASK_LIST", UpdateTaskHint);
    }


    /// <summary>
    /// Caches the last VIP, team, PK and guild values, so UpdateViewInfo refreshes the header only
    /// on change.
    /// </summary>
    private PlayerViewVo viewInfo = new PlayerViewVo();

    public void Init()
    {
        // Any exception is logged and reported, and the remaining steps are skipped. A throw
        // before IsInited is set leaves the view unusable for UpdatePlayerOutLook and Reset.
        try
        {
            // Clearing these flags lets a recycled view be initialised again after Reset or death.
            IsReseted = false;
            IsDead = false;
            // The header must exist before UpdateBlood, which forwards to it.
            InitPlayerHeader();
            InitShadowView();
            InitBuffView();
            
            UpdateBlood();
            //如果是自己先初始化.
            if (playerVO.isImmediatelyShowOutLook())
            {
                // The local-outlook path builds the body here; for every other avatar Update
                // builds it later.
                InitBodyView();
                _InitStrengthenEffect();
            }
            // From here on UpdatePlayerOutLook and setPartActive stop ignoring calls.
            IsInited = true;

            if (playerVO.type == PlayerData.PlayerType.Monster)
            {
                MonData monData = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(playerVO.ConfigID);
                if (monData != null)
                {
                    if (monData.type == ConfigGroup.MON_TYPE_BOSS)//Boss怪头顶的空心血量条显示和隐藏事件
                    {
                        // Only boss-type monsters listen for ANI_RES_LOAD_COMP, which shows or
                        // hides their MonsterHeader through OnSelectBoss.
                        EventManager.instance.AddEventListener(EventManager.instance, "ANI_RES_LOAD_COMP", OnSelectBoss, false, false);
                    }
                }
            }

            playerVO.RefreshOutlook();
            
            viewInfo.InitTipsInfo(playerVO);
            UpdateViewInfo();
            // Passes isInit true so AniControl is re-initialised before the idle action starts.
            ChangeAction(PlayerAniConifg.actionStatus.IDEL, true);
            checkInCover();
            if (playerVO.isDead())
            {
                // An avatar that arrives already at 0 HP goes straight into the death state.
                PlayerDead();
            }
            // Puts hitObj halfway up the scaled body. For BodyHeight 200 and body y 0: 0 - 65 +
            // 200 * 0.65 / 2 = 0.
            float selfHeight = OriginalBodyPos.y - centerToShadowDistance + playerVO.BodyHeight * realToSceneScale / 2;
            hitObj.gameObject.transform.localPosition = new Vector3(OriginalBodyPos.x, selfHeight, OriginalBodyPos.z);
            ResetHurtHumberEffect();
            
            if (targetEffect != null)
            {
                targetEffect.gameObject.SetActive(false);
            }
            
            if (playerVO.type == PlayerData.PlayerType.Player)
            {
                // Only Player avatars get the pooled hit effect that playerHiterEffect plays. It
                // starts inactive.
                GameObject hitedObj = Pool.Get("hitedEffect", ResConfig.MAP_PLAYER_VIEW_HITED, hitObj.transform);
                if (null != hitedObj)
                {
                    this.hitedEffect = hitedObj.GetComponent<PlayerHitedEffect>();
                    hitedObj.SetActive(false);
                }
            }

            if (selectBox != null)
            {
                // Makes the click box match the config body size.
                selectBox.size = new Vector3(playerVO.BodyWidth, playerVO.BodyHeight, 1);
            }

            // Everything below is NPC-only: the task hint and its UPDATE_TASK_LIST listener.
            if (playerVO.type != PlayerData.PlayerType.NPC)
            {
                return;
            }

            UpdateTaskHint();
            EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_TASK_LIST", UpdateTaskHint, false, false);

        }
        catch (System.Exception e)
        {
            DaltaVo.LogError("init player view error : " + playerVO.playerID + "  error: " + e.Message + ",=====StackTrace:" + e.StackTrace);
            HttpUtil.ReportError("init player view error : " + playerVO.playerID + "  error: " + e.Message + ",=====StackTrace:" + e.StackTrace);
        }
        
    }

    /// <summary>
    /// Does nothing for avatars without a pooled hit effect, which means every non-Player type.
    /// </summary>
    public void playerHiterEffect()
    {
        if (this.hitedEffect != null)
        {
            this.hitedEffect.Play();
        }
    }

    /// <summary>
    /// Ignored before Init. The sub-parts are toggled directly, but the body is never deactivated;
    /// it is emptied by passing zero ids and later refilled.
    /// </summary>
    public void setPartActive(bool isShow)
    {
        if (IsInited)
        {
            setPartActive(AvatarWeaponPart, isShow);
            setPartActive(AvatarMountPart, isShow);
            setPartActive(AvatarWingPart, isShow);

            if (isShow)
            {
                // Showing a Mount-type avatar passes zero ids, the same as hiding. Other types ask
                // playerVO to refresh their outlook data.
                if (playerVO.type == PlayerData.PlayerType.Mount)
                {
                    AvatarBodyPart.UpdatePart(0L, 0L);
                }
                else
                {
                    playerVO.refreshOutlookData();
                }
            }
            else
            {
                if (null != AvatarBodyPart)
                {
                    AvatarBodyPart.UpdatePart(0L, 0L);
                }
            }

            if (null != _strengthenEffect)
            {
                _strengthenEffect.gameObject.SetActive(isShow);
            }

            // An escort car follows this avatar's visibility. It gets this avatar's ConfigID when
            // shown and zero ids when hidden.
            if (escortAvatarData != null)
            {
                if (isShow)
                {
                    escortAvatarData.PlayerView.AvatarBodyPart.UpdatePart(playerVO.ConfigID, 0);
                }
                else
                {
                    escortAvatarData.PlayerView.AvatarBodyPart.UpdatePart(0L, 0L);
                }
            }
        }
    }

    /// <summary>
    /// Null-tolerant helper, since sub-parts exist only after their first outlook entry.
    /// </summary>
    private void setPartActive(IAvatarPart AvatarPart, bool isShow)
    {
        if (AvatarPart != null)
        {
            AvatarPart.SetActive(isShow);
        }
    }

    //锁骨发光特效
    private tk2dSpriteAnimator _strengthenEffect;
    /// <summary>
    /// Name of the loaded halo resource. It is handed to reduceCount on teardown and reported by
    /// GetAniResIDList.
    /// </summary>
    private string _strengthenEffectResName;

    /// <summary>
    /// Does nothing when outlooks are hidden for this avatar. Otherwise the OutLookDict entry at
    /// key 55 decides whether a halo shows and which one.
    /// </summary>
    void _InitStrengthenEffect()
    {
        if (isShowOutLook() == false)
        {
            return;
        }

        if (true == playerVO.OutLookDict.ContainsKey(55))
        {
            int cfgId = (int)(playerVO.OutLookDict[55].cfg_id);
            Config.DataStrenSuit pStrengthenSuitCfg = ManagerTemplate<ItemManager>.instance.GetStrengthenEffectCfg(cfgId, playerVO.career);
            if (null != pStrengthenSuitCfg)
            {
                // _lastStrengthen holds the current strengthen level, so the same level doesn't
                // reload or restart the halo. A value of 0 forces the next match to show again.
                if (_lastStrengthen != pStrengthenSuitCfg.stren)
                {
                    _lastStrengthen = pStrengthenSuitCfg.stren;

                    _strengthenEffectResName = pStrengthenSuitCfg.halosResId;
                    // If the animation is not yet loaded, the callback shows it once it arrives;
                    // an already loaded library is shown immediately below.
                    tk2dSpriteAnimation library = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(pStrengthenSuitCfg.halosResId, AnimationResData.AniType.skill
                        , ()=>
                        {
                            _ShowStrenthenEffect(ManagerTemplate<AniResManager>.instance.GetAssetAnimation(pStrengthenSuitCfg.halosResId, AnimationResData.AniType.none), pStrengthenSuitCfg.halosResId);
                        });
                    if (null != library)
                    {
                        _ShowStrenthenEffect(library, pStrengthenSuitCfg.halosResId);
                    }
                }
            }
            else
            {
                // A missing suit config and a missing key 55 both clear the level and remove the
                // halo.
                _lastStrengthen = 0;
                _HideStrengthenEffect();
            }
        }
        else
        {
            _lastStrengthen = 0;
            _HideStrengthenEffect();
        }
    }

    /// <summary>
    /// Releases the resource count only when a halo existed, then turns the shadow back on, since a
    /// shown halo hides it.
    /// </summary>
    void _HideStrengthenEffect()
    {
        if (null != _strengthenEffect)
        {
            Destroy(_strengthenEffect.gameObject);
            _strengthenEffect = null;

            ManagerTemplate<AniResManager>.instance.reduceCount(_strengthenEffectResName);
        }
        _strengthenEffectResName = null;
        shadow.SetActive(true);
    }

    /// <summary>
    /// Used by Reset. Unlike the hide path, it leaves the shadow alone and always calls
    /// reduceCount, with whatever name is stored.
    /// </summary>
    void _ResetStrengthenEffect()
    {
        if (null != _strengthenEffect)
        {
            Destroy(_strengthenEffect.gameObject);
            _strengthenEffect = null;
        }

        _lastStrengthen = 0;

        ManagerTemplate<AniResManager>.instance.reduceCount(_strengthenEffectResName);
        _strengthenEffectResName = null;
    }

    /// <summary>
    /// Creates the halo once at y 65, sizes it for mounted or unmounted state, hides the shadow,
    /// and restarts the clip from frame 0.
    /// </summary>
    void _ShowStrenthenEffect(tk2dSpriteAnimation ani, string id)
    {
        if (null == _strengthenEffect)
        {
            _strengthenEffect = PlayerViewFactory.CreateStrengthenEffect(base.transform);
            _strengthenEffect.transform.localPosition = new Vector3(_strengthenEffect.transform.localPosition.x, 65, _strengthenEffect.transform.localPosition.z);
        }
        if (_IsOnMount())
        {
            _SetStrengthenEffectOnMount();
        }
        else
        {
            _SetStrengthenEffectDownMount();
        }
        shadow.SetActive(false);
        _strengthenEffect.Library = ani;
        _strengthenEffect.Play(id);
        _strengthenEffect.PlayFromFrame(0);
    }

    /// <summary>
    /// The factory picks the header kind from the avatar type. The existing header is reused on
    /// later Inits.
    /// </summary>
    private void InitPlayerHeader()
    {
        if (avatarHeader == null)
        {
            avatarHeader = PlayerViewFactory.CreateHeader(header, playerVO.type);
        }
        avatarHeader.InitHeader(playerVO);
        setHeaderPosition();
    }

    private float headYPos;

    private void setHeaderPosition()
    {
        if (avatarHeader != null)
        {
            // Header sits 10 units above the scaled body top. For body y 0 and BodyHeight 200: 0 -
            // 65 + 130 + 10 = 75. It follows the body's current y, so mounting raises it.
            headYPos = body.transform.localPosition.y - centerToShadowDistance + playerVO.BodyHeight * realToSceneScale + 10;
            avatarHeader.setPosition(new Vector3(body.transform.localPosition.x, headYPos, body.transform.localPosition.z));
        }
    }

    public float HeadYPos
    {
        get
        {
            return headYPos;
        }
    }



    //body渲染模式采用tk2d;
    private void InitBodyView()
    {
        // The part is created once and re-initialised on every call. The body is then put back at
        // its resting position and activated.
        if (AvatarBodyPart == null)
        {
            AvatarBodyPart = PlayerViewFactory.CreatBodyPart(body, playerVO.type);
        }
        AvatarBodyPart.InitPart(playerVO);

        body.transform.localPosition = OriginalBodyPos;
        body.gameObject.SetActive(true);
    }

    /// <summary>
    /// Facing from the previous call; the shadow is mirrored only when facing crosses between the
    /// west group and the rest.
    /// </summary>
    private PlayerAniConifg.directionStatus lastDirection;

    public void setMountShadow(PlayerAniConifg.directionStatus direction)
    {
        if (shadow == null)
        {
            return;
        }
        // West group is NORTHWEST, SOUTHWEST and WEST. For a shadow x of 10: turning from EAST to
        // WEST gives -10, WEST to NORTHWEST leaves -10, and NORTHWEST to EAST gives 10 again.
        if (lastDirection != PlayerAniConifg.directionStatus.NORTHWEST && lastDirection != PlayerAniConifg.directionStatus.SOUTHWEST && lastDirection != PlayerAniConifg.directionStatus.WEST)
        {
            if (direction == PlayerAniConifg.directionStatus.NORTHWEST || direction == PlayerAniConifg.directionStatus.SOUTHWEST || direction == PlayerAniConifg.directionStatus.WEST)
            {
                shadow.transform.localPosition = new Vector3(-Mathf.Abs(shadow.transform.localPosition.x), shadow.transform.localPosition.y, shadow.transform.localPosition.z);
            }
        }
        else
        {
            if (direction != PlayerAniConifg.directionStatus.NORTHWEST && direction != PlayerAniConifg.directionStatus.SOUTHWEST && direction != PlayerAniConifg.directionStatus.WEST)
            {
                shadow.transform.localPosition = new Vector3(Mathf.Abs(shadow.transform.localPosition.x), shadow.transform.localPosition.y, shadow.transform.localPosition.z);
            }
        }
        lastDirection = direction;
    }

    /// <summary>
    /// Places the shadow, mount, body, wing and header for a mount with the given config values,
    /// and mirrors the shadow offset when facing west.
    /// </summary>
    private void setUpMount(float offset, float scale, int height)
    {
        if (shadow == null)
        {
            return;
        }
        if (AniControl.directionStatus == PlayerAniConifg.directionStatus.NORTHWEST || AniControl.directionStatus == PlayerAniConifg.directionStatus.SOUTHWEST || AniControl.directionStatus == PlayerAniConifg.directionStatus.WEST)
        {
            offset = -offset;            
        }
        shadow.transform.localPosition = new Vector3(offset, shadowYPos, 0);

        // Example: shadowScale 120 gives a uniform scale of 120 * 0.65 = 78.
        shadow.transform.localScale = new Vector3(scale * realToSceneScale, scale * realToSceneScale, scale * realToSceneScale);
        
        _SetStrengthenEffectOnMount();

        if (AvatarMountPart != null)
        {
            // Mount sits at the body-centre line: -2 + 65 = 63.
            AvatarMountPart.setPosition(new Vector3(0, shadowYPos + centerToShadowDistance, 0));
        }
        // Body rides on top of the scaled mount height. For height 53: -2 + 53 * 0.65 + 65 =
        // 97.45.
        body.transform.localPosition = new Vector3(body.transform.localPosition.x, shadowYPos + height * realToSceneScale + centerToShadowDistance, body.transform.localPosition.z);
        if (AvatarWingPart != null)
        {
            // Wing follows the raised body. The header is moved last because setHeaderPosition
            // reads the body's new y.
            AvatarWingPart.setPosition(body.transform.localPosition);
        }
        setHeaderPosition();
    }

    /// <summary>
    /// Restores the unmounted layout: resting body position, shadow at y -2 with scale 40 (the same
    /// as InitShadowView), and the halo and header to match.
    /// </summary>
    private void setDownMount()
    {
        body.transform.localPosition = OriginalBodyPos;
        if (AvatarWingPart != null)
        {
            AvatarWingPart.setPosition(OriginalBodyPos);
        }
        shadow.transform.localPosition = new Vector3(0, -2, 0);

        shadow.transform.localScale = new Vector3(40, 40, 40);

        _SetStrengthenEffectDownMount();
        setHeaderPosition();
    }

    /// <summary>
    /// The halo scale comes from the mount fashion config first, then the mount config, with a
    /// default of 120. Nothing changes when no mount is equipped.
    /// </summary>
    void _SetStrengthenEffectOnMount()
    {
        if (null != _strengthenEffect)
        {
            long mountFashionID;
            long mountCfgID = _GetOutlookConfigId(playerVO.GetOutLook(PlayerData.OutlookProperty.OUTLOOK_PROPERTY_MOUNT), out mountFashionID);

            int shadowScale = 120;
            if (0 < mountCfgID)
            {
                MountFashionCfg fashionCfg = ManagerTemplate<MountManager>.instance.GetMountFashionCfg(mountFashionID);
                if (null != fashionCfg)
                {
                    shadowScale = fashionCfg.shadowScale;
                }
                else
                {
                    Mountcfg mountCfg = ManagerTemplate<MountManager>.instance.GetMountCfg(mountCfgID);
                    if (null != mountCfg)
                    {
                        shadowScale = mountCfg.shadowScale;
                    }
                }
            }
            else
            {
                return;
            }

            // Scale is shadowScale * 0.65 * 0.65. For 120 that is 50.7, and the halo's y is set to
            // that same value.
            _strengthenEffect.transform.localScale = new Vector3(shadowScale * realToSceneScale * 0.65f, shadowScale * realToSceneScale * 0.65f, shadowScale * realToSceneScale * 0.65f);
            _strengthenEffect.transform.localPosition = new Vector3(_strengthenEffect.transform.localPosition.x, _strengthenEffect.transform.localScale.y, _strengthenEffect.transform.localPosition.z);
        }
    }

    void _SetStrengthenEffectDownMount()
    {
        if (null != _strengthenEffect)
        {
            // Same position and size the halo had when first created, so dismounting undoes
            // _SetStrengthenEffectOnMount.
            _strengthenEffect.transform.localPosition = new Vector3(0, 65, 0);
            _strengthenEffect.transform.localScale = new Vector3(65, 65, 1);
        }      
    }

    public bool isShowOutLook()
    {
        // When IsHIddleAround is off, every outlook shows. When it is on, only NPCs, monsters, the
        // local player, its own pet and its own escort show theirs.
        return !ManagerTemplate<PlayerManager>.instance.IsHIddleAround
            || playerVO.type == PlayerData.PlayerType.NPC
            || playerVO.type == PlayerData.PlayerType.Monster
            || ManagerTemplate<PlayerManager>.instance.isMe(playerVO)
            || ManagerTemplate<PetManager>.instance.IsMyPet(playerVO)
            || ManagerTemplate<PlayerManager>.instance.isMyEscort(playerVO);
        
    }

    public void updateBodyOutLookByCareerDefault()
    {
        // Passes zero ids to the body part; the part decides what that displays.
        if (AvatarBodyPart != null)
        {
            AvatarBodyPart.UpdatePart(0, 0);
        }
    }

    bool _IsOnMount()
    {
        long fasionID;
        // Mounted means the mount slot resolves to a non-zero id through _GetOutlookConfigId.
        long mountCfgID = _GetOutlookConfigId(playerVO.GetOutLook(PlayerData.OutlookProperty.OUTLOOK_PROPERTY_MOUNT), out fasionID);
        return 0L == mountCfgID ? false : true;
    }

    /// <summary>
    /// Resolves a slot to one id, preferring a positive fashion id over cfg_id. A null item gives 0
    /// and 0.
    /// </summary>
    long _GetOutlookConfigId(OutlookPopertyList item, out long fasionId)
    {
        if (null == item)
        {
            fasionId = 0;
            return 0;
        }

        fasionId = item.fashion_id;

        // A zero fashion_id falls back to extra_data[0]. For example, fashion_id 0, extra_data [7]
        // and cfg_id 3 give fasionId 7 and return 7. With no extra data they give fasionId 0 and
        // return 3.
        if (0 == fasionId && null != item.extra_data && 0 < item.extra_data.Length)
        {
            fasionId = item.extra_data[0];
        }

        return (fasionId <= 0) ? item.cfg_id : fasionId;
    }

    /// <summary>
    /// 更新部分外观
    /// </summary>
    /// <param name="item"></param>
    internal void UpdatePlayerOutLook(OutlookPopertyList item)
    {
        // Entries arriving before Init finishes, or while outlooks are hidden, are dropped. The
        // header's blood display is refreshed after each accepted entry.
        if (IsInited && isShowOutLook())
        {
            long fasionId;
            long cfgId = _GetOutlookConfigId(item, out fasionId);

            if ((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_DRESS == item.property_id)
            {
                // DRESS always updates the body, even to id 0, while FASHION applies only a
                // non-zero id.
                AvatarBodyPart.UpdatePart(cfgId, 0);
            }
            else if (((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_FASHION == item.property_id) && (cfgId != 0))
            {
                AvatarBodyPart.UpdatePart(cfgId, 0);
            }
            else if ((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_TITLE == item.property_id)
            {
                avatarHeader.UpdateTitleHeader();
            }
            else if ((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON == item.property_id)
            {
                if (AvatarWeaponPart == null)
                {
                    // Each sub-part is created and initialised on the first entry for its slot,
                    // after Init or Reset.
                    AvatarWeaponPart = PlayerViewFactory.CreateSubPart((PlayerData.OutlookProperty)item.property_id, base.transform);
                    AvatarWeaponPart.InitPart(playerVO);
                }
                AvatarWeaponPart.UpdatePart(cfgId, 0);
            }
            else if ((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING == item.property_id)
            {
                if (AvatarWingPart == null)
                {
                    AvatarWingPart = PlayerViewFactory.CreateSubPart((PlayerData.OutlookProperty)item.property_id, base.transform);
                    AvatarWingPart.InitPart(playerVO);
                }
                // Wings take both ids and are placed at the body's current position, which may
                // already be raised by a mount.
                AvatarWingPart.UpdatePart(cfgId, fasionId);
                AvatarWingPart.setPosition(body.transform.localPosition);
            }
            else if ((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_MOUNT == item.property_id)
            {
                if (AvatarMountPart == null)
                {
                    AvatarMountPart = PlayerViewFactory.CreateSubPart((PlayerData.OutlookProperty)item.property_id, base.transform);
                    AvatarMountPart.InitPart(playerVO);
                }
                // Mount ids outside a fight are applied directly. In a fight, a riding player is
                // dismounted locally, a down request is sent, and the part is cleared. The
                // fashion-ride case sends its own request instead. Otherwise nothing changes for
                // the part.
                if (cfgId > 0 || fasionId > 0)
                {
                    if (ManagerTemplate<FightManager>.instance.IsFightingState == false)
                    {
                        AvatarMountPart.UpdatePart(cfgId, fasionId);
                    }
                    else if (ManagerTemplate<MountManager>.instance.isRiding())
                    {
                        ManagerTemplate<PlayerManager>.instance.localMountDown();
                        MountUpDownRealReq req = new MountUpDownRealReq();
                        req.status = (int)MountManager.MountState.DOWN;
                        ProtocolManager.instance.SendMessage((int)NetProtocol.CPPacketType.CPPACKET_MOUNT_UP_AND_DOWN, req);
                        AvatarMountPart.UpdatePart(0, 0);
                    }
                    else if (ManagerTemplate<MountManager>.instance.MountInfo == null && ManagerTemplate<MountManager>.instance.nMountFashionRideResp != null && ManagerTemplate<MountManager>.instance.nMountFashionRideResp.status == (int)MountManager.MountState.UP)
                    {
                        ManagerTemplate<PlayerManager>.instance.localMountDown();
                        OneArmBanditMountFashionRideReq rideReq = new OneArmBanditMountFashionRideReq();
                        ProtocolManager.Send((int)CPPacketType.CPPACKET_MOUNT_FASHION_RIDE, rideReq);
                        AvatarMountPart.UpdatePart(0, 0);
                    }
                }
                else
                {
                    AvatarMountPart.UpdatePart(0, 0);
                }

                // Mounting discards the weapon part. When the mount slot resolves to zero or less,
                // the stored weaponOutlook is applied again through this method, which recreates
                // the weapon part.
                if (AvatarWeaponPart != null && cfgId != 0)
                {
                    AvatarWeaponPart.ResetPart();
                    AvatarWeaponPart = null;
                }
                else
                {
                    if (cfgId <= 0 && playerVO.weaponOutlook != null)
                    {
                        UpdatePlayerOutLook(playerVO.weaponOutlook);
                    }
                }

                // Layout follows the fight state, not the id alone: in a fight the avatar always
                // gets the unmounted layout.
                if (ManagerTemplate<FightManager>.instance.IsFightingState == false)
                {
                    if (cfgId > 0)
                    {
                        
                        // Defaults used when neither config is found are height 53, offset 0 and
                        // shadow scale 120. The fashion config is looked up first and the mount
                        // config second.
                        int height = 53;
                        int offset = 0;
                        int shadowScale = 120;

                        MountFashionCfg fashionCfg = ManagerTemplate<MountManager>.instance.GetMountFashionCfg(fasionId);
                        if (null != fashionCfg)
                        {
                            height = fashionCfg.height;
                            offset = fashionCfg.shadowOffest;
                            shadowScale = fashionCfg.shadowScale;
                        }
                        else
                        {
                            Mountcfg mountCfg = ManagerTemplate<MountManager>.instance.GetMountCfg(cfgId);
                            if (null != mountCfg)
                            {
                                height = mountCfg.height;
                                offset = mountCfg.shadowOffest;
                                shadowScale = mountCfg.shadowScale;
                            }
                        }

                        setUpMount(offset, shadowScale, height);
                    }
                    else
                    {
                        setDownMount();
                    }
                }
                else
                {
                    setDownMount();
                }

                avatarHeader.UpdateTitleHeader();
            }
            else if ((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_CARD == item.property_id)
            {
                // Only the first extra value is kept. The name is refreshed so the header can use
                // it.
                if (null != item.extra_data && 0 < item.extra_data.Length)
                {
                    this.cardCfgID = item.extra_data[0];
                    avatarHeader.UpdatePlayerName(string.Empty);
                }
            }
            else if((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_ESCORT == item.property_id)
            {
                // The escort letter is cleared first and set again below only for a temporary
                // escort entry.
                PlayerHeader playerHeader = (avatarHeader as PlayerHeader);
                if(null != playerHeader)
                {
                    playerHeader.UpdateEscortLetter(false, string.Empty);
                }

                bool escortCar = false;

                // Drops cached escort data whose PlayerVO no longer exists, so the id comparison
                // below cannot use a stale reference.
                if (escortAvatarData != null
                    && escortAvatarData.PlayerVO == null)
                {
                    escortAvatarData = null;
                }

                SceneTemplate curMapInfo = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
                // Scenes with sceneType 10 skip escort handling entirely, leaving any existing car
                // as is.
                if (curMapInfo != null && curMapInfo.sceneType != 10)
                {
                    for (int i = 0; item.extra_data != null && i < item.extra_data.Length; i++)
                    {
                        CfgSingleEscort singleEscortCfg = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(item.extra_data[i]);
                        if (singleEscortCfg != null)
                        {
                            if (singleEscortCfg.type == (int)PlayerData.EscortType.tempEscort)
                            {
                                if (null != playerHeader)
                                {
                                    playerHeader.UpdateEscortLetter(true, singleEscortCfg.resource);
                                }
                            }
                            else if(singleEscortCfg.type == (int)PlayerData.EscortType.trueEscort
                                || singleEscortCfg.type == (int)PlayerData.EscortType.followEscort)
                            {
                                escortCar = true;
                                // A car is created when none exists or when the escort id differs;
                                // the previous car object is destroyed first. If several car
                                // entries are listed, the last one is the car that remains.
                                if (escortAvatarData == null 
                                || escortAvatarData.PlayerVO.ConfigID != item.extra_data[i])
                                {
                                    //创建
                                    EscortInfo cacheEscortInfo = new EscortInfo();
                                    cacheEscortInfo.escort_id = item.extra_data[i];
                                    if (escortAvatarData != null)
                                    {
                                        Destroy(escortAvatarData.PlayerVO.gameObject);
                                    }
                                    escortAvatarData = ManagerTemplate<EscortManager>.instance.createEscort_SingleCar(cacheEscortInfo, playerVO);
                                }
                            }
                        }
                    }
                    // No car entry in this update removes any existing car.
                    if(!escortCar && escortAvatarData != null)
                    {
                        Destroy(escortAvatarData.PlayerVO.gameObject);
                        escortAvatarData = null;
                    }
                }
            }
            else if ((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_TITLE_ACHIEVEMENT == item.property_id)
            {
                avatarHeader.UpdatePlayerName(string.Empty);
            }
            else if ((int)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_STRENGTHEN_EFFECT == item.property_id)
            {
                _InitStrengthenEffect();
            }

            avatarHeader.UpdateBlood();
        }
    }

    private MapAvatarData escortAvatarData;
    public MapAvatarData EscortAvatarData
    {
        get
        {
            return escortAvatarData;
        }
    }

    /// <summary>
    /// True only when the escort car's body part uses the given animation resource id.
    /// </summary>
    public bool isMyEscortRes(string escortResId)
    {
        if (escortAvatarData != null
                    && escortAvatarData.PlayerView != null
                    && escortAvatarData.PlayerView.AvatarBodyPart != null
                    && escortAvatarData.PlayerView.AvatarBodyPart.AniResId() == escortResId)
        {
            return true;
        }
        return false;
    }

    int _lastStrengthen = 0;
    //阴影图标
    private void InitShadowView()
    {
        // Scale 40 matches setDownMount. The shadow stays hidden while a halo exists.
        shadow.transform.localScale = new Vector3(40, 40, 40);
        if (null == _strengthenEffect)
        {
            shadow.SetActive(true);
        }
        else
        {
            shadow.SetActive(false);
        }
    }

    //buff特效
    private void InitBuffView()
    {
        // Starts one ticking BuffEffectAtion per buff already on the avatar when it is
        // initialised.
        List<BuffData> buffList = playerVO.buffVO.getBuffList();
        foreach (BuffData data in buffList)
        {
            PrireLin.ZALMERIOBaseEngine.AddTickObject(new BuffEffectAtion(playerVO, data.info)) ;
        }
    }

    bool IsShowedFightMark = false;

    /// <summary>
    /// Turning the mark on refreshes the title header only once until it is turned off, and turning
    /// it off refreshes every time.
    /// </summary>
    public void ShowFightMark(bool isShow)
    {
        if (this.avatarHeader != null)
        {
            if (isShow)
            {
                if (false == IsShowedFightMark)
                {
                    IsShowedFightMark = true;
                    this.avatarHeader.UpdateTitleHeader();
                }
            }
            else
            {
                IsShowedFightMark = false;
                this.avatarHeader.UpdateTitleHeader();
            }
        }
    }

    /// <summary>
    /// The flag on PlayerManager is shared, so the notification is sent only when the state
    /// actually flips.
    /// </summary>
    private void dispHurtTips()
    {
        if (ManagerTemplate<PlayerManager>.instance.isShowHurtTips)
        {
            ManagerTemplate<PlayerManager>.instance.isShowHurtTips = false;
            PureMVC.Patterns.Facade.Instance.SendNotification("HURTED_TIPS",false);
        }
    }

    private void showHurtTips()
    {
        if (!ManagerTemplate<PlayerManager>.instance.isShowHurtTips)
        {
            ManagerTemplate<PlayerManager>.instance.isShowHurtTips = true;
            PureMVC.Patterns.Facade.Instance.SendNotification("HURTED_TIPS", true);
        }
    }

    /// <summary>
    /// Hurt tips apply only to the local player. HP above 0 and at or below 30% shows them; for
    /// example, 300 of 1000 gives 30. A first hit by a player flashes them and hides them 0.5 s
    /// later. Any other state hides them.
    /// </summary>
    public void UpdateBlood(bool force = false)
    {
        if (ManagerTemplate<PlayerManager>.instance.isMe(playerVO))
        {
            if (playerVO.curHP > 0 && playerVO.curHP * 100 / playerVO.maxHP <= 30)
            {
                this.showHurtTips();
            }
            else if (ManagerTemplate<PlayerManager>.instance.isFirstHurted && ManagerTemplate<PlayerManager>.instance.isHurtByPlayer)
            {
                this.showHurtTips();
                this.Invoke("dispHurtTips", 0.5f);
            }
            else
            {
                this.dispHurtTips();
            }
        }
        if (avatarHeader != null)
        {
            avatarHeader.UpdateBlood(force);
        }
    }

    public void UpdatePKHonor()
    {
        if (avatarHeader != null)
        {
        }
    }

    /// <summary>
    ///脚下目标特效
    /// </summary>
    private tk2dSpriteAnimator targetEffect;

    /// <summary>
    /// The ring is created and started once. NPCs use the selected clip, and every other avatar
    /// type uses the circle clip.
    /// </summary>
    public void ShowTargetEffect(bool isShow)
    {
        if (targetEffect == null)
        {
            targetEffect = PlayerViewFactory.CreateTargetEffect(base.transform);
            string animName = "monster_circle";
            if (playerVO.type == PlayerData.PlayerType.NPC)
            {
                animName = "charactor_selected";
            }
            targetEffect.DefaultClipId = targetEffect.GetClipIdByName(animName);
            targetEffect.Play(animName);
            targetEffect.PlayFromFrame(0);
        }
        if (isShow)
        {
            // Showing re-parents the ring under this object at scale 65.
            NGUITools.AddChild(base.gameObject, targetEffect.gameObject);
            targetEffect.transform.localScale = new Vector3(65, 65, 1);
        }
        targetEffect.gameObject.SetActive(isShow);
    }

    public bool IsShowTargetEffect
    {
        get
        {
            // True only once the ring exists and is active in the hierarchy.
            return targetEffect != null && targetEffect.gameObject.activeInHierarchy == true;
        }
    }

    private GameObject uEffectLayer;
    [HideInInspector]
    public GameObject UEffectLayer
    {
        get
        {
            // Created on first read; setDepth only moves it once it exists.
            if (uEffectLayer == null)
            {
                uEffectLayer = PlayerViewFactory.CreateUEffectLayer(base.transform);
            }
            return uEffectLayer;
        }
    }

    public void ChangeAction(PlayerAniConifg.actionStatus action, bool isInit=false)
    {
        if (isInit)
        {
            AniControl.Init();
        }
        // The shadow is visible exactly when no halo exists, so a halo created or removed in
        // between is reflected on every action change.
        shadow.gameObject.SetActive(null == _strengthenEffect);
        AniControl.changeActionStatus(action);
    }

    public void checkInCover()
    {
        // An invisibility buff forces 0.6 alpha whatever the map cover is. Without a buff, the
        // grid cell's cover flag chooses 0.6 or 1. With neither a buff nor a PathGrid, alpha is
        // left unchanged.
        if (playerVO.buffVO.HasInVisibleBuff())
        {
            setAlpha(0.6f);
            return;
        }
        if (MapSceneManager.PathGrid != null)
        {
            int indexCovered = MapSceneManager.PathGrid.GetIndex((int)playerVO.curGridPos.x, (int)playerVO.curGridPos.y);
            if (MapSceneManager.PathGrid.IsNodeCovered(indexCovered))
            {
                setAlpha(0.6f);
            }
            else
            {
                setAlpha(1);
            }   
        }
    }

    private tk2dSprite bodySprite;

    /// <summary>
    /// Keeps the body sprite's RGB and replaces only alpha on every part. The header gets plain
    /// white at that alpha when the red channel is 0.
    /// </summary>
    public void setAlpha(float alpha)
    {
        if (IsReseted)
        {
            return;
        }

        if (body == null)
        {
            return;
        }

        // The sprite is looked up once and cached. The body GameObject must carry a tk2dSprite.
        if (bodySprite == null)
        {
            bodySprite = body.GetComponent<tk2dSprite>();
        }

        Color color = bodySprite.color;
        color.a = alpha;

        if (AvatarBodyPart != null)
        {
            AvatarBodyPart.SetColor(color);
        }

        if (AvatarWeaponPart != null)
        {
            AvatarWeaponPart.SetColor(color);
        }

        if (AvatarMountPart != null)
        {
            AvatarMountPart.SetColor(color);
        }

        if (AvatarWingPart != null)
        {
            AvatarWingPart.SetColor(color);
        }

        if (avatarHeader != null)
        {
            Color headerColor = color;
            if (headerColor.r == 0)
            {
                headerColor = new Color(1, 1, 1, alpha);
            }

            avatarHeader.SetColor(headerColor);
        }
    }

    private int cardCfgID = 0;
    public int CardCfgID
    {
        get
        {
            return this.cardCfgID;
        }
    }



    /// <summary>
    /// Returns null after Reset. The transform is cached only while alive and after the body part
    /// exists, and the check runs only while the cache is empty.
    /// </summary>
    public Transform getTransform()
    {
        if (IsReseted)
        {
            return null;
        }

        try
        {
            if (_transform == null)
            {
                if (IsDead == false && AvatarBodyPart != null)
                {
                    _transform = this.gameObject.transform;
                }
                else
                {
                    _transform = null;
                }
            }
        }
        catch (System.Exception e)
        {
            _transform = null;
            DaltaVo.Log(e, string.Empty);
        }

        return _transform;
    }

    private Transform _transform;
    
    /// <summary>
    /// Null while dead or reset; otherwise this GameObject, cached on first call.
    /// </summary>
    public GameObject parentObj()
    {
        if (IsDead)
        {
            return null;
        }

        if (IsReseted)
        {
            return null;
        }

        if (_parentObj == null)
        {
            _parentObj = this.gameObject;
        }

        return _parentObj;
    }

    private GameObject _parentObj;

    /// <summary>
    /// Leaves data untouched when reset or at 0 HP. Otherwise each part gets its own AddPosz()
    /// result in the order mount, wing, body, weapon, with the wing set again last when facing
    /// north, so the order of these calls sets the layering.
    /// </summary>
    public DepthData setDepth(DepthData data)
    {
        if (IsReseted)
        {
            return data;
        }

        if (playerVO.curHP <= 0)
        {
            return data;
        }

        if (AvatarMountPart != null)
        {
            AvatarMountPart.SetDepth(data.AddPosz());
        }

        if (AvatarWingPart != null)
        {
            AvatarWingPart.SetDepth(data.AddPosz());
        }

        if (AvatarBodyPart != null)
        {
            AvatarBodyPart.SetDepth(data.AddPosz());
        }

        if (AvatarWeaponPart != null)
        {
            AvatarWeaponPart.SetDepth(data.AddPosz());
        }

        if (AvatarWingPart != null && AniControl.isNorthDirection())
        {
            AvatarWingPart.SetDepth(data.AddPosz());
        }

        if (uEffectLayer != null)
        {
            uEffectLayer.transform.position = new Vector3(uEffectLayer.transform.position.x, uEffectLayer.transform.position.y, data.AddPosz());
        }

        return data;
    }

    public Color curColor;

    /// <summary>
    /// Stores the colour in curColor and tints every part, but not the header, which only setAlpha
    /// changes.
    /// </summary>
    public void SetBodyColor(Color color)
    {
        if (IsReseted)
        {
            return;
        }

        curColor = color;
        
        if (AvatarBodyPart != null)
        {
            AvatarBodyPart.SetColor(color);
        }

        if (AvatarWeaponPart != null)
        {
            AvatarWeaponPart.SetColor(color);
        }

        if (AvatarMountPart != null)
        {
            AvatarMountPart.SetColor(color);
        }

        if (AvatarWingPart != null)
        {
            AvatarWingPart.SetColor(color);
        }
    }
    public void UpdatePlayerName()
    {
        if (avatarHeader != null)
        {
            avatarHeader.UpdatePlayerName(string.Empty);
        }
    }

    /// <summary>
    /// Needs viewInfo primed by InitTipsInfo in Init. The name refresh covers VIP, team and PK
    /// changes, and the title refresh covers guild changes.
    /// </summary>
    public void UpdateViewInfo()
    {
        if (null == viewInfo.cachedPlayerVo)
        {
            return;
        }

        viewInfo.UpdateViewInfo();

        if (avatarHeader == null)
        {
            return;
        }

        if (viewInfo.IsVipChange ||
            viewInfo.IsTeamChange ||
            viewInfo.IsPKValueChange
            )
        {
            avatarHeader.UpdatePlayerName(string.Empty);
        }

        if (viewInfo.IsGuildNameChange)
        {
            avatarHeader.UpdateTitleHeader();
        }
    }

    /// <summary>
    /// Hurt animation is allowed only when idle, counting ride states as not idle, and not riding.
    /// </summary>
    public bool CanAniHurt()
    {
        return IsIdel(false) && !IsRideShow;
    }

    /// <summary>
    /// Acts only once playerVO has initialised and HP is 0 or less. The body, weapon and wing are
    /// put at a fixed z of -0.1.
    /// </summary>
    public void PlayerDead()
    {
        if (playerVO.HasInited && playerVO.curHP <= 0)
        {
            IsDead = true;
            ManagerTemplate<FightManager>.instance.RemoveEnemyList(playerVO.playerID);
            ChangeAction(PlayerAniConifg.actionStatus.DIE);
            avatarHeader.ResetHeader();
            shadow.gameObject.SetActive(false);
            body.transform.localPosition = new Vector3(body.transform.localPosition.x, body.transform.localPosition.y, -0.1f);
            if (AvatarWeaponPart != null)
            {
                AvatarWeaponPart.SetDepth(-0.1f);
            }

            if (AvatarWingPart != null)
            {
                AvatarWingPart.SetDepth(-0.1f);
            }
            UpdateBlood();

            if (playerVO.type == PlayerData.PlayerType.Player)
            {
            }
            else
            {
                // Non-Player avatars are recycled after 1 s. The Invoke string must keep matching
                // the method name DestoryPlayer.
                this.Invoke("DestoryPlayer", 1.0f);
            }

            this.dispHurtTips();
        }
    }

    /// <summary>
    /// Re-checks the death conditions because a second has passed. The local player, ids of 0 or
    /// less and revived avatars are not recycled, and the pet reference is cleared when this was
    /// the pet.
    /// </summary>
    private void DestoryPlayer()
    {
        if (false == ManagerTemplate<PlayerManager>.instance.isMe(playerVO) && playerVO.playerID > 0 && playerVO.curHP <= 0)
        {
            MapAvatarData avatarData = ManagerTemplate<MapAvatarManager>.instance.getAvatarData(playerVO.playerID, playerVO.type);
            if (ManagerTemplate<PetManager>.instance.petAvatarData == avatarData)
            {
                ManagerTemplate<PetManager>.instance.petAvatarData = null;
            }

            ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(playerVO.playerID, playerVO.type);
            this.dispHurtTips();
        }
    }

    public void Realive()
    {
        // Init already starts the idle action, so the avatar is re-initialised and then idled
        // again.
        Init();
        ChangeAction(PlayerAniConifg.actionStatus.IDEL, true);
    }

    private void ResetEffectLayer(GameObject effectLayer)
    {
        // GetComponentsInChildren includes the layer's own Transform, which is skipped so only its
        // children go back to the pool.
        Transform[] effects = effectLayer.GetComponentsInChildren<Transform>();
        foreach (Transform transform in effects)
        {
            if (effectLayer.transform != transform)
            {
                Pool.Recycle(transform.gameObject);
            }
        }
    }

    private void ResetPart(GameObject obj)
    {
        obj.SetActive(false);
    }

    private void ResetAniPart(GameObject obj)
    {
        obj.SetActive(false);
    }

    /// <summary>
    /// Usable only between a completed Init and the next Reset.
    /// </summary>
    public bool IsAvaliable()
    {
        return !IsReseted && IsInited ;
    }

    public void Reset()
    {
        // A view whose Init never finished has nothing to tear down.
        if (false == IsInited)
        {
            return;
        }

        // Stops pending DestoryPlayer and dispHurtTips invokes so they cannot run on a recycled
        // view.
        CancelInvoke();
        // Must run before IsReseted is set, because SetBodyColor returns early once the view is
        // reset.
        SetBodyColor(Color.white);

        IsReseted = true;

        if (uEffectLayer != null)
        {
            ResetEffectLayer(uEffectLayer);
        }
        if (avatarHeader != null)
        {
            avatarHeader.ResetHeader();
        }
        
        if (AvatarBodyPart != null)
        {
            AvatarBodyPart.ResetPart();
        }

        if (AvatarWeaponPart != null)
        {
            AvatarWeaponPart.ResetPart();
        }
        // Sub-parts are dropped so UpdatePlayerOutLook recreates them. The body part is kept and
        // re-initialised by InitBodyView.
        AvatarWeaponPart = null;

        if (AvatarMountPart != null)
        {
            AvatarMountPart.ResetPart();
        }
        AvatarMountPart = null;

        if (AvatarWingPart != null)
        {
            AvatarWingPart.ResetPart();
        }
        AvatarWingPart = null;

        _ResetStrengthenEffect();

        // Lets Update rebuild the body when this view is reused.
        isBodyInit = false;

        if (null != hitedEffect)
        {
            Pool.Recycle(hitedEffect.gameObject);
        }
        
    }

    //受击变色
    private void ResetHurtHumberEffect()
    {
    }

    bool IsUpDirection()
    {
        return AniControl.IsUpDirection();
    }

    public bool IsIdel(bool isIncludeRide)
    {
        return AniControl.IsIdel(isIncludeRide);
    }

    public bool IsWalking(bool isIncludeRide)
    {
        return AniControl.IsWalking(isIncludeRide);
    }

    public PlayerAniConifg.directionStatus GetDirectionState()
    {
        return AniControl.directionStatus;
    }

    public bool isRiding()
    {
        return IsRideShow;
    }
    public bool IsRideShow
    {
        get
        {
            return playerVO.isRide;
        }
    }

    public bool IsAttacking()
    {
        return AniControl.actionStatus == PlayerAniConifg.actionStatus.ATTACK;
    }

    /// <summary>
    /// Keys are the distinct animation resource ids in use by the parts, plus the halo resource;
    /// the values are always null.
    /// </summary>
    public Dictionary<string, string> GetAniResIDList()
    {
        Dictionary<string, string> ResIDList = new Dictionary<string, string>();
        if (AvatarBodyPart != null && string.IsNullOrEmpty(this.AvatarBodyPart.AniResId()) == false)
        {
            if (false == ResIDList.ContainsKey(this.AvatarBodyPart.AniResId()))
            {
                ResIDList.Add(this.AvatarBodyPart.AniResId(), null);
            }
        }
        if (AvatarWingPart != null && string.IsNullOrEmpty(this.AvatarWingPart.AniResId()) == false)
        {
            if (false == ResIDList.ContainsKey(this.AvatarWingPart.AniResId()))
            {
                ResIDList.Add(this.AvatarWingPart.AniResId(), null);
            }
        }
        if (AvatarWeaponPart != null && string.IsNullOrEmpty(this.AvatarWeaponPart.AniResId()) == false)
        {
            if (false == ResIDList.ContainsKey(this.AvatarWeaponPart.AniResId()))
            {
                ResIDList.Add(this.AvatarWeaponPart.AniResId(), null);
            }
        }
        
        if (AvatarMountPart != null && string.IsNullOrEmpty(this.AvatarMountPart.AniResId()) == false)
        {
            if (false == ResIDList.ContainsKey(this.AvatarMountPart.AniResId()))
            {
                ResIDList.Add(this.AvatarMountPart.AniResId(), null);
            }
        }

        if (!string.IsNullOrEmpty(_strengthenEffectResName))
        {
            ResIDList.Add(_strengthenEffectResName, null);
        }

        return ResIDList;
    }

    /// <summary>
    /// 更新特效的透明度信息
    /// </summary>
    public void UpdateBuffViewEffect()
    {
        // Re-applies cover and invisibility alpha, then refreshes the header name.
        checkInCover();
        //显示标记
        if (avatarHeader != null)
        {
            //是不是方寸山状态和是不是内脏状态发生变化
            avatarHeader.UpdatePlayerName(string.Empty);
        }
    }
}
