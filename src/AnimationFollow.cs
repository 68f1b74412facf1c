/*
 * Drives one tk2d sprite part of a character, such as body, mount or wing, so its clip, facing and
 * animation library follow the parent's animation controller. Update polls the controller's
 * direction and action, library swaps and ride state, and calls _AnimationChange to build a
 * direction_action clip name and play it. DIE, ATTACK and HURT play once, and the body part
 * returns the controller to IDEL at the last frame. UpdatePartView and NewUpdatePartView take the
 * library either from a pooled prefab or from AniResManager, whose load-complete callback assigns
 * it later. lastAnimationResID carries the previous resource id so disposeRes can lower its
 * reference count once the new library is in place, and Reset releases everything and restores the
 * default library.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AnimationUtil;

public class AnimationFollow : MonoBehaviour {

    /// <summary>
    /// Appended to path plus animation name to form the pooled prefab path; path "A/" with asset
    /// "x" and no animation name gives "A/x_animation".
    /// </summary>
    public const string suffix = "_animation";
    public const string specialAttackSuffix = "_RES";

    /// <summary>
    /// Animator on this same object; Update does nothing while it is null, and the load methods
    /// fetch it again if Start has not run yet.
    /// </summary>
    private tk2dSpriteAnimator partAnimator = null;
    private tk2dSprite sprBody;
    
    private PlayerVO playerVO = null;
    private PlayerView playerView;
    private PlayerAnimationContoller playerAniControl = null;

    /// <summary>
    /// Id of the resource currently requested from AniResManager; it keys callback removal and
    /// reference counting, and becomes empty after Reset.
    /// </summary>
    private string AnimationResID = null;
    private string AnimationName = null;                      //用于表示动画资源包和名字不一致的教况
    private string lastAnimationResID = null;                  //每次切换动画前，需要记录上次资源包的名称，便于ref计数减少。
    private string lastAnimationResName = null;
    private string lastAnimationResClibName = null;
    /// <summary>
    /// Library seen on the last Update; a mismatch means a load swapped it, so the current action
    /// is replayed from the new library.
    /// </summary>
    private tk2dSpriteAnimation lastAniLibrary = null;
    /// <summary>
    /// Resource kind of this part; it picks between copying the body rotation and computing facing,
    /// skips ref counting for npc, and decides whether a default library can be shown.
    /// </summary>
    private AnimationResData.AniType AnimationType = AnimationResData.AniType.none;

    private PlayerAniConifg.actionStatus lastActionStatus = PlayerAniConifg.actionStatus.None;
    private PlayerAniConifg.directionStatus lastDirectionStatus = PlayerAniConifg.directionStatus.None; //原始计算出来的动作方向 返回结果16方向

    /// <summary>
    /// Ride state seen on the last frame, tracked only for Player types, so mounting or dismounting
    /// replays the clip with or without ride actions.
    /// </summary>
    private bool LastRideStatus = false;

    private PlayerAniConifg.directionStatus lastRealDirectionStatus = PlayerAniConifg.directionStatus.None;//最终的动作方向 面朝向只有4个方向

    /// <summary>
    /// Local Euler angles for facing: zero for east-side directions, 180 degrees about Y to mirror
    /// the sprite for west-side ones.
    /// </summary>
    private Vector3 normalDirectionView = new Vector3(0, 0, 0);
    private Vector3 oppositeDirectionView = new Vector3(0, 180, 0);

    //标记 资源第一次是同步加载还是异步加载；
    private bool firstResLoaded = false;

    /// <summary>
    /// Reads this object's sprite components and the parent's PlayerVO; the controller comes from
    /// the player view, or from a MonsterView when there is no player view. If every lookup fails
    /// the controller stays null and Update returns at once.
    /// </summary>
    void Start()
    {
        partAnimator = this.GetComponent<tk2dSpriteAnimator>();
        sprBody = this.GetComponent<tk2dSprite>();

        playerVO = transform.parent.GetComponent<PlayerVO>();
        if(null == playerVO)
        {
            return;
        }
        
        playerView = playerVO.playerView;
        if(playerView != null)
        {
            playerAniControl = playerView.AniControl;
        }
        else if(transform.parent.GetComponent<MonsterView>() != null)
        {
            playerAniControl = transform.parent.GetComponent<MonsterView>().aniControl;
        }
    }

    /// <summary>
    /// Resetting the last statuses to None makes the first Update after re-enabling see a change
    /// and replay the current clip from frame 0.
    /// </summary>
    void OnDisable()
    {
        lastDirectionStatus = PlayerAniConifg.directionStatus.None;
        lastActionStatus = PlayerAniConifg.actionStatus.None;
        lastRealDirectionStatus = PlayerAniConifg.directionStatus.None;
    }

    /// <summary>
    /// Set once the attack frame event has fired for the current attack; cleared on a status change
    /// and when the body clip ends.
    /// </summary>
    private bool isAttackEvent = false;
    
    /// <summary>
    /// Order matters: a library swap, then an action or direction change, then a ride change each
    /// replay the clip before facing is set and the end of an attack is checked.
    /// </summary>
    void Update () 
    {
        if(null == playerAniControl )
        {
            return;
        }
        if (playerVO == null)
        {
            return;
        }
        if (null == partAnimator )
        {
            return;
        }
        
        //animation 切换了library之后  刷新动作
        if(partAnimator.Library != lastAniLibrary)
        {
            lastAniLibrary = partAnimator.Library;
            _AnimationChange(playerAniControl.directionStatus, 
                    playerAniControl.actionStatus);
        }
        
        // Direction and action are cached together, so only a real change restarts the clip; an
        // unchanged status leaves the running clip alone.
        if(lastDirectionStatus != playerAniControl.directionStatus  
            || lastActionStatus != playerAniControl.actionStatus )
        {
            lastDirectionStatus = playerAniControl.directionStatus;
            lastActionStatus = playerAniControl.actionStatus;
            isAttackEvent = false;
            _AnimationChange(playerAniControl.directionStatus,
                playerAniControl.actionStatus);
        }

        // Only Player types are checked because IsRideShow is read from playerView; a toggle
        // replays the clip so ride actions are swapped in or out.
        if ((playerVO.type == PlayerData.PlayerType.Player)&&LastRideStatus != playerView.IsRideShow)
        {
            _AnimationChange(playerAniControl.directionStatus,
                playerAniControl.actionStatus);
            LastRideStatus = playerView.IsRideShow;
        }

        //spriteLibrary 和 动画
        if (AnimationType != AnimationResData.AniType.clothes && AnimationType != AnimationResData.AniType.monster &&
             AnimationType != AnimationResData.AniType.escort && AnimationType != AnimationResData.AniType.npc && AnimationType != AnimationResData.AniType.merce)
        {
            // Parts of any other type copy the body's local rotation every frame instead of
            // computing their own facing.
            this.gameObject.transform.localRotation = playerView.body.transform.localRotation;
        }
        else if(lastRealDirectionStatus != playerAniControl.directionStatus)
        {
            // The five listed types compute their own facing from the direction, and only when it
            // differs from the last value.
            lastRealDirectionStatus = playerAniControl.directionStatus;
            _RotationChange(playerAniControl.directionStatus);
        }

        //计算攻击事件
        if(lastActionStatus == PlayerAniConifg.actionStatus.ATTACK || lastActionStatus == PlayerAniConifg.actionStatus.HURT)
        {

            // The frame event fires once per attack; the flag holds it until the body clip ends
            // or the action or direction changes, and skill id zero fires nothing.
            if (isAttackEvent == false && (playerAniControl.currentSkillId != 0 && lastActionStatus == PlayerAniConifg.actionStatus.ATTACK))
            {
                isAttackEvent = true;
                // Triggers the frame events from this part's animator with the current skill id,
                // passing the player id as the argument.
                AnimationUtil.AnimationFramsEventOperate.animationFramsEventTrigger(playerVO.playerID, partAnimator, 0, playerAniControl.currentSkillId,
                    new object[] { playerVO.playerID });
            }
            
            // Only the part named BODY ends the action; with an 8-frame clip, CurrentFrame 7
            // (Length - 1) is the last frame, and Once wrap mode holds it there.
            if (this.name == PlayerAniConifg.getPartsToString(PlayerAniConifg.parts.BODY) &&
               partAnimator.CurrentClip != null &&
               partAnimator.CurrentFrame >= partAnimator.CurrentClip.frames.Length - 1)
            {
                isAttackEvent = false;
                // Switching to IDEL and re-running Update in the same frame lets the status-change
                // branch start the idle clip without a one-frame gap.
                playerAniControl.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
                Update();   //立即刷新状态
            }
        }
    }
    /// <summary>
    /// 动作改变
    /// </summary>
    /// <param name="direction"></param>
    /// <param name="action"></param>
    private void _AnimationChange(PlayerAniConifg.directionStatus direction,PlayerAniConifg.actionStatus action)
    {
        // dirTemp keeps the unmapped direction for the mount shadow, while direction is reduced by
        // getRealDirectionStatus before the name is built.
        PlayerAniConifg.directionStatus dirTemp = direction;
        string animtionName = string.Empty;
        // The fixed clip "s_0000" is used when outlook display is off or the library is named
        // "s_0000_animation"; NPCs get the fixed "SOUTHEAST_IDEL"; every other case builds a
        // direction and action name.
        if ((playerView != null && !playerView.isShowOutLook()) || (partAnimator.Library != null && partAnimator.Library.name == "s_0000_animation"))
        {
            animtionName = "s_0000";           //没有外装显示 则显示为缺省人物衣服
        }
        else if (playerVO.type == PlayerData.PlayerType.NPC)
        {
            animtionName = "SOUTHEAST_IDEL";           //npc权宜之计 随便显示
        }
        else
        {
            string actionString = PlayerAniConifg.getActionStatusToString(action);
            direction = PlayerAniConifg.getRealDirectionStatus(direction);
            if (playerVO.type == PlayerData.PlayerType.Player)
            {
                if (playerView.IsRideShow)
                {
                    // While riding, the body, mount and wing parts replace IDEL and WALK with
                    // RIDEIDEL and RIDEWALK; other actions and other parts keep the plain action.
                    if (this.name == PlayerAniConifg.getPartsToString(PlayerAniConifg.parts.BODY) ||
                        this.name == PlayerAniConifg.getPartsToString(PlayerAniConifg.parts.MOUNT) ||
                        this.name == PlayerAniConifg.getPartsToString(PlayerAniConifg.parts.WING)
                        )
                    {
                        if (action == PlayerAniConifg.actionStatus.IDEL)
                        {
                            actionString = PlayerAniConifg.getActionStatusToString(PlayerAniConifg.actionStatus.RIDEIDEL);
                        }
                        else if (action == PlayerAniConifg.actionStatus.WALK)
                        {
                            actionString = PlayerAniConifg.getActionStatusToString(PlayerAniConifg.actionStatus.RIDEWALK);
                        }
                    }
                    if (this.name == PlayerAniConifg.getPartsToString(PlayerAniConifg.parts.MOUNT))
                    {
                        // Only the mount part updates the shadow, and it passes the direction from
                        // before the mapping.
                        playerView.setMountShadow(dirTemp);
                    }

                }
                else
                {
                    //反之 没骑坐骑 则根据文件的最后骑被骑的播放方式修改
                    if (action == PlayerAniConifg.actionStatus.RIDEIDEL)
                    {
                        actionString = PlayerAniConifg.getActionStatusToString(PlayerAniConifg.actionStatus.IDEL);
                    }
                    else if (action == PlayerAniConifg.actionStatus.RIDEWALK)
                    {
                        actionString = PlayerAniConifg.getActionStatusToString(PlayerAniConifg.actionStatus.WALK);
                    }
                }
            }
            // For example, direction string SOUTHEAST with action IDEL gives "SOUTHEAST_IDEL".
            animtionName = PlayerAniConifg.getDirectionStatusToString(direction) + "_" + actionString;
        }
        
        // Stored before the lookup so playAnimation can retry this clip once a newly loaded
        // library arrives, even when the current library lacks it.
        lastAnimationResClibName = animtionName;
        tk2dSpriteAnimationClip sa = partAnimator.GetClipByName(animtionName);

        //如果现有部件动画不灭有当前动作 则不改变动作状态
        if (sa != null)
        {
            // PlayFromFrame(0) restarts the clip even when the same clip was already playing.
            partAnimator.Play(animtionName);
            partAnimator.PlayFromFrame(0);

            // DIE, ATTACK and HURT play once so Update can detect their last frame; every other
            // action loops.
            switch (action)
            {
                case PlayerAniConifg.actionStatus.DIE:
                case PlayerAniConifg.actionStatus.ATTACK:
                case PlayerAniConifg.actionStatus.HURT:
                    partAnimator.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
                    break;
                default:
                    //滚动
                    partAnimator.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
                    break;
            }
        }
        else
        {
            // A missing clip leaves the current clip playing and logs the resource id, nickname
            // and requested name.
            JZLog.LogError(AnimationResID + "   player name : " + playerVO.nickName + "  not found clip curNamePrefix:   " + animtionName, string.Empty);
        }
    }
    /// <summary>
    /// 匹配动作方向
    /// </summary>
    /// <param name="direction"></param>
    private void _RotationChange(PlayerAniConifg.directionStatus direction)
    {
        ///转向
        ///当前方向和目标方向并不在一个坐标系
        if (lastRealDirectionStatus == PlayerAniConifg.directionStatus.WEST ||
                lastRealDirectionStatus == PlayerAniConifg.directionStatus.NORTHWEST ||
                lastRealDirectionStatus == PlayerAniConifg.directionStatus.SOUTHWEST)
        {
            // If lastRealDirectionStatus is a west-side value and the target is SOUTH or NORTH,
            // the mirrored view is kept and the method returns.
            if (direction == PlayerAniConifg.directionStatus.SOUTH ||
                direction == PlayerAniConifg.directionStatus.NORTH)
            {
                //勿转，否则有瑕疵
                this.transform.localEulerAngles = oppositeDirectionView;

                return;
            }
        }
        // West, northwest and southwest mirror the part with 180 degrees on Y; all other
        // directions reset to zero.
        if (direction == PlayerAniConifg.directionStatus.WEST ||
            direction == PlayerAniConifg.directionStatus.NORTHWEST ||
            direction == PlayerAniConifg.directionStatus.SOUTHWEST)
        {
            this.transform.localEulerAngles = oppositeDirectionView;
        }
        else
        {
            this.transform.localEulerAngles = normalDirectionView;
        }
    }

    #region NPC动画

    /// <summary>
    /// Stops and resets to frame 0, then plays clipId by making it the default clip when the
    /// library has it; an unknown id plays the existing default instead. A null animator does
    /// nothing.
    /// </summary>
    public void PlayClipByID(tk2dSpriteAnimator tk2dAnimator, int clipId = 0)
    {
        if (null == tk2dAnimator)
        {
            return;
        }
        tk2dAnimator.StopAndResetFrame();
        tk2dSpriteAnimationClip clip = tk2dAnimator.GetClipById(clipId);
        if(clip==null)
        {
            tk2dAnimator.Play();
            return;
        }
        tk2dAnimator.DefaultClipId = clipId;
        tk2dAnimator.Play();
    }
    #endregion
    //归还资源包
    private void disposeRes()
    {
        // Lowers AniResManager's count for the previous resource, then clears the id so a second
        // call does nothing; npc resources are not counted down here.
        if (string.IsNullOrEmpty(lastAnimationResID) == false && AnimationType != AnimationResData.AniType.npc)
        {
            ManagerTemplate<AniResManager>.instance.reduceCount(lastAnimationResID);
            lastAnimationResID = null;
        }
    }
    //播放动画
    private void playAnimation()
    {
        // Prefers the clip chosen by the last _AnimationChange; if none was chosen or the new
        // library lacks it, falls back to clip 0.
        if (string.IsNullOrEmpty(lastAnimationResClibName) == false)
        {
            tk2dSpriteAnimationClip clip1 = partAnimator.GetClipByName(lastAnimationResClibName);
            if (clip1 != null)
            {
                partAnimator.Play(clip1);
                return;
            }
        }
        partAnimator.DefaultClipId = 0;
        partAnimator.Play(partAnimator.DefaultClip);
    }
    //更新 同步显示
    public bool UpdatePartView(string assetName, string path, AnimationResData.AniType aniType, string animationName = "", bool isLoop = false, int clipId = 0)
    {
        // After an async load has completed, the current id moves to lastAnimationResID so
        // disposeRes releases it once the next library is in place; if one is already held, the
        // callback for the current id is removed instead.
        if (firstResLoaded)
        {
            if (string.IsNullOrEmpty(lastAnimationResID))
            {
                lastAnimationResID = AnimationResID;
            }
            else
            {
                ManagerTemplate<AniResManager>.instance.RemoveLoadCompCallBack(AnimationResID, OnResLoadComp);
            }
        }
       
        AnimationResID = assetName;
        AnimationType = aniType;

        playerVO = transform.parent.GetComponent<PlayerVO>();
        // An empty animationName means the asset name is also used for the prefab path.
        AnimationName = animationName == string.Empty ? assetName : animationName;
        string animationNamePath = path + AnimationName + suffix;
        if (partAnimator == null)
        {
            partAnimator = gameObject.GetComponent<tk2dSpriteAnimator>();
        }
        if (partAnimator == null)
        {
            // Returns false without loading anything when no animator exists.
            return false;
        }
        //先看是否有同步加载的；
        UnityEngine.Object temp = Pool.GetPrefab(animationNamePath);
        // A pooled prefab is assigned directly and returns true; this path does not touch
        // AniResManager counts or firstResLoaded.
        if (temp != null)
        {
            partAnimator.Library = (temp as GameObject).GetComponent<tk2dSpriteAnimation>();
            playAnimation();
            return true;
        }
        else
        {
            //异步情况
            tk2dSpriteAnimation tempAnimation = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(assetName, aniType, OnResLoadComp);
            // If AniResManager already holds the asset it is used now, the previous resource is
            // released and the part is shown; otherwise OnResLoadComp stays registered and assigns
            // it later.
            if (tempAnimation != null)
            {
                firstResLoaded = true;
                disposeRes();
                partAnimator.Library = tempAnimation;
                this.gameObject.SetActive(true);
                playAnimation();
                return true;
            }
            else
            {
                // Meanwhile clothes, escort, monster, npc and merce parts show the default hero
                // library and others hide; false tells the caller the real library is pending.
                playDefaultHero();
                return false;
            }

        } 
    }
    /// <summary>
    /// Same id bookkeeping as UpdatePartView, but it plays the clip given by clipId rather than the
    /// last clip name, and sets playAutomatically.
    /// </summary>
    public bool NewUpdatePartView(string assetName, string path, AnimationResData.AniType aniType, string animationName = "", bool isLoop = false, int clipId = 0)
    {
        if (firstResLoaded)
        {
            if (string.IsNullOrEmpty(lastAnimationResID))
            {
                lastAnimationResID = AnimationResID;
            }
            else
            {
                ManagerTemplate<AniResManager>.instance.RemoveLoadCompCallBack(AnimationResID, OnResLoadComp);
            }
        }

        AnimationResID = assetName;
        AnimationType = aniType;

        playerVO = transform.parent.GetComponent<PlayerVO>();
        AnimationName = animationName == string.Empty ? assetName : animationName;
        string animationNamePath = path + AnimationName + suffix;
        UnityEngine.Object temp = Pool.GetPrefab(animationNamePath);
        if (temp != null)
        {
            if (partAnimator == null)
            {
                partAnimator = gameObject.GetComponent<tk2dSpriteAnimator>();
            }
            partAnimator.Library = (temp as GameObject).GetComponent<tk2dSpriteAnimation>();
            partAnimator.DefaultClipId = clipId;
            partAnimator.Play(partAnimator.DefaultClip);
            partAnimator.playAutomatically = true;
            return true;
        }
        
        {
            // The completion lambda captures clipId but re-reads the asset through the fields, so
            // it follows the latest request; a still-missing asset leaves the part as it is.
            tk2dSpriteAnimation tempAnimation = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(assetName, aniType, () =>
            {

                tempAnimation = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(AnimationResID, AnimationType, null, AnimationName);
                if (tempAnimation == null)
                {
                    return;//加载资源超时 下一次刷新的时候会自动加载资源的
                }
                firstResLoaded = true;
                disposeRes();
                // The library and clip are replaced only when they differ, so a repeated
                // completion does not restart the clip.
                if (partAnimator.Library != tempAnimation)
                {
                    partAnimator.Library = tempAnimation;
                    partAnimator.DefaultClipId = clipId;
                    partAnimator.Play(partAnimator.DefaultClip);
                    this.gameObject.SetActive(true);
                }  
            });

            // While the asset is pending the part is activated here, and playDefaultHero below may
            // then show the default library or hide it again.
            if(tempAnimation == null)
            {
                this.gameObject.SetActive(true);
            }
            
            if (partAnimator == null)
            {
                partAnimator = GetComponent<tk2dSpriteAnimator>();
            }
            if (tempAnimation != null)
            {
                firstResLoaded = true;
                disposeRes();
                partAnimator.Library = tempAnimation;
                partAnimator.DefaultClipId = clipId;
                partAnimator.playAutomatically = true;
                partAnimator.Play(partAnimator.DefaultClip);
                return true;
            }
           
        }
        playDefaultHero();
        return false;
    }
    //加载成功之后更新
    IEnumerator _OnResLoadComp(int clipId = 0)
    {
        // Retries the lookup once after 1.5 seconds when the asset is not ready, then shows the
        // part and releases the previous resource; a still-null asset leaves the library
        // unchanged.
        tk2dSpriteAnimation tempAnimation = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(AnimationResID, AnimationType, null, AnimationName);
        if (tempAnimation == null)
        {
            yield return new WaitForSeconds(1.5f);
            tempAnimation = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(AnimationResID, AnimationType, null, AnimationName);
        }
        gameObject.SetActive(true);
        disposeRes();
        if (partAnimator !=null && partAnimator.Library != tempAnimation)
        {
            if(partAnimator == null)
            {
                partAnimator = GetComponent<tk2dSpriteAnimator>();
            }
            if (tempAnimation != null)
            {
                partAnimator.Library = tempAnimation;
                partAnimator.DefaultClipId = clipId;
                partAnimator.Play();
                partAnimator.playAutomatically = true;
            }  
        }
        yield return null;
    }

    private void OnResLoadComp()
    {
        try
        {
            // Runs when AniResManager finishes a load; the asset is looked up by the current
            // fields, so it follows the most recent request.
            tk2dSpriteAnimation tempAnimation = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(AnimationResID, AnimationType, null, AnimationName);
            if (tempAnimation == null)
            {
                return;//加载资源超时 下一次刷新的时候会自动加载资源的
            }
            // Marking firstResLoaded makes the next UpdatePartView move this id into
            // lastAnimationResID for release.
            firstResLoaded = true;
            disposeRes();
            if (partAnimator.Library != tempAnimation)
            {
                partAnimator.Library = tempAnimation;
                playAnimation();
                // A ride part stays visible only when its MountPart reports a mount.
                if (AnimationType == AnimationResData.AniType.ride)
                {
                    MountPart mt = this.gameObject.GetComponent<MountPart>();
                    this.gameObject.SetActive(mt.hasMount);
                }
                else
                {
                    this.gameObject.SetActive(true);
                }
            }  
            // Sets the part active after the mount check; a mount part only when it has a mount.
            this.gameObject.SetActive(AnimationType != AnimationResData.AniType.ride || this.gameObject.GetComponent<MountPart>().hasMount);
        }
        catch (Exception err)
        {
            // Any exception is reported with the resource id, message and stack trace instead of
            // propagating to the loader.
            HttpUtil.ReportError("animationFollow OnResLoadComp resId:" + AnimationResID + " error:" + err.Message + "    " + err.StackTrace);
        }
    }
    //取消加载
    public void Reset()
    {
        // Removes the pending callback, releases the current resource if it came through
        // AniResManager, and restores the default library before clearing ids and statuses, so the
        // next Update replays from scratch.
        ManagerTemplate<AniResManager>.instance.RemoveLoadCompCallBack(AnimationResID, OnResLoadComp);
        if (firstResLoaded)
        {
            if (string.IsNullOrEmpty(lastAnimationResID))
            {
                lastAnimationResID = AnimationResID;
            }
            disposeRes();
        }
        // Runs before AnimationType is cleared because setDefalutLibrary reads the type.
        setDefalutLibrary();
        AnimationResID = string.Empty;
        lastAnimationResID = string.Empty;
        lastAnimationResClibName = string.Empty;
        AnimationType = AnimationResData.AniType.none;
        lastAniLibrary = null;
        lastActionStatus = PlayerAniConifg.actionStatus.None;
        lastDirectionStatus = PlayerAniConifg.directionStatus.None;

        LastRideStatus = false;
        lastRealDirectionStatus = PlayerAniConifg.directionStatus.None;

        // With firstResLoaded false, the next UpdatePartView does not treat the old id as one to
        // release.
        firstResLoaded = false;
    }
    private bool setDefalutLibrary()
    {
        // Only clothes, escort, monster, npc and merce parts get the default hero library; others
        // keep theirs. The method returns false in every case.
        if (AnimationType == AnimationResData.AniType.clothes || AnimationType == AnimationResData.AniType.escort ||
                   AnimationType == AnimationResData.AniType.monster || AnimationType == AnimationResData.AniType.npc ||
                   AnimationType == AnimationResData.AniType.merce)
        {
            UnityEngine.Object prefab = Pool.GetPrefab(ResConfig.HERO_ANI_DEFAULT);
            if (prefab != null)
            {
                tk2dSpriteAnimation animation = (prefab as GameObject).GetComponent<tk2dSpriteAnimation>();
                partAnimator.Library = animation;
                partAnimator.DefaultClipId = 0;
                partAnimator.Play(partAnimator.DefaultClip);
            }
        }
        return false;
    }
    private void playDefaultHero()
    {
        if (AnimationType == AnimationResData.AniType.clothes || AnimationType == AnimationResData.AniType.escort ||
                   AnimationType == AnimationResData.AniType.monster || AnimationType == AnimationResData.AniType.npc ||
                   AnimationType == AnimationResData.AniType.merce)   //有些部件默认是不显示的，就不该显示默认资源
        {
            UnityEngine.Object prefab = Pool.GetPrefab(ResConfig.HERO_ANI_DEFAULT);
            if (prefab != null)
            {
                tk2dSpriteAnimation animation = (prefab as GameObject).GetComponent<tk2dSpriteAnimation>();
                partAnimator.Library = animation;
                partAnimator.DefaultClipId = 0;
                partAnimator.Play(partAnimator.DefaultClip);
            }
            else
            {
                // These types hide when the default prefab is not pooled; parts of every other
                // type hide in the branch below.
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Current resource id; empty after Reset.
    /// </summary>
    public string GetAniResID
    {
        get
        {
            return AnimationResID;
        }
    }
}
