/*
 * Drives one tk2d sprite part from a TurnBasedAniController: it loads the part's animation
 * library, then plays the clip named after the controller's direction and action whenever either
 * one changes. A library comes from Pool when a prefab is cached under path + name + "_animation";
 * otherwise it comes from AniResManager, which returns it at once or later through OnResLoadComp.
 * AniResManager keeps a use count per resource ID: Reset lowers the current ID's count and
 * unregisters the pending callback, and OnDestroy calls Reset. Update also ends an attack by
 * setting the controller back to IDEL once the BODY part's clip reaches its last frame.
 */
using UnityEngine;

/// <summary>
/// 动画部位跟随动作控件
/// </summary>
[RequireComponent (typeof(tk2dSpriteAnimator))]
public class TurnBasedAniFollow : MonoBehaviour
{
	/// <summary>
	/// 动作控制器
	/// </summary>
	public TurnBasedAniController playerAniControl;

    public tk2dSpriteAnimationClip.WrapMode wrapMode;

    PlayerAniConifg.actionStatus lastActionStatus;
    PlayerAniConifg.directionStatus lastDirectionStatus;

    bool lastRidingState;

    string lastNamePrefix;
	
	tk2dSpriteAnimator partAnimator;
	tk2dSprite partSprite;
    /// <summary>
    /// 当前身体部位基础动画AB
    /// </summary>
    private string AnimationResID;                             //当前的AnimationResID，用来获取Path

    private string AnimationName;                              //当前身体部位动画名，实际的名字

    private string lastAnimationResID;                           //上一个身体部位AB

    private string lastAnimationName;                            //上一个身体部位动画名

    /// <summary>
    /// 动画加载数据类型
    /// </summary>
    private AnimationResData.AniType AnimationType;


	public bool bPlayerIsWarrior=false;

    int index;

    /// <summary>
    /// Library seen in the previous Update; when it changes, for example after a late load, the
    /// current motion is played again.
    /// </summary>
    tk2dSpriteAnimation lastAniLibrary;

    bool IsLibUpdate;

    private string curAssetName;

    private string curPath;

    private string curResID = string.Empty;
	
	void Start()
	{
		partAnimator = GetComponent<tk2dSpriteAnimator>();
		partSprite = GetComponent<tk2dSprite>();
	}

    //处理资源
    void disposeRes()
    {
        if (!string.IsNullOrEmpty(lastAnimationResID))
        {
            AniResManager.instance.reduceCount(lastAnimationResID);
        }
    }

	public bool UpdatePartView(string assetName, string path, AnimationResData.AniType aniType, string animationName = "") //使用资源加载动态构建视图
    {
		// Releases the old animation's count and callback before the new one is set up.
		if (!string.IsNullOrEmpty(AnimationResID))
        {
            this.Reset();
        }
		
		// Reset empties AnimationResID, so at this point it is empty in every case and
		// lastAnimationResID is cleared as well.
		lastAnimationResID = AnimationResID;
        AnimationResID = assetName;
        // An empty animationName means the clip library is named after the asset.
        AnimationName = animationName == string.Empty ? assetName : animationName;
        AnimationType = aniType;

        string gameObjectKey = path + AnimationName + "_animation";
        Object aniPrefab = Pool.GetPrefab(gameObjectKey);
        // A pooled prefab is used as it is, and the method returns true without asking
        // AniResManager.
        if (aniPrefab != null)
        {
            if (partAnimator == null)
            {
                partAnimator = GetComponent<tk2dSpriteAnimator>();
            }
            partAnimator.Library = (aniPrefab as GameObject).GetComponent<tk2dSpriteAnimation>();
            partAnimator.DefaultClipId = 0;
            partAnimator.Play();
            return true;
        }

        // OnResLoadComp is passed so a library that is not ready yet is applied when loading ends;
        // in that case null comes back and the method returns false.
        tk2dSpriteAnimation aniLibrary = AniResManager.instance.GetAssetAnimation(assetName, aniType, OnResLoadComp, AnimationName);

        if (partAnimator == null)
            partAnimator = GetComponent<tk2dSpriteAnimator>();

        if (aniLibrary != null)
        {
            disposeRes();
            partAnimator.Library = aniLibrary;
            partAnimator.DefaultClipId = 0;
            partAnimator.Play();
            return true;
        }

        return false;
    }

    void OnResLoadComp()
    {
        // Queries again with the current fields, so a callback that arrives after another
        // UpdatePartView call gets the newer asset.
        tk2dSpriteAnimation aniLibrary = AniResManager.instance.GetAssetAnimation(AnimationResID, AnimationType, OnResLoadComp, AnimationName);
        if (aniLibrary == null)
        {
            partAnimator.Library = null;
            return;
        }
        this.disposeRes();

        // Only a different library restarts playback and activates the object; Update then sees
        // the library change and picks the motion clip.
        if (partAnimator.Library != aniLibrary)
        {
            partAnimator.Library = aniLibrary;
            partAnimator.DefaultClipId = 0;
            partAnimator.Play();
            this.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// When the animation control is reset data should be clean. Sometime,we don't need destory it , only reset it and run again.
    /// </summary>
    void OnDestroy()
    {
        Reset();
    }

    public void Reset()
    {
        // Copies the current ID so disposeRes lowers its count before both IDs are cleared.
        lastAnimationResID = this.AnimationResID;
        disposeRes();
        AniResManager.instance.RemoveLoadCompCallBack(AnimationResID, OnResLoadComp);
        AnimationResID = string.Empty;
        lastAnimationResID = string.Empty;
        AnimationType = AnimationResData.AniType.none;
    }
	
	void Update()
	{
		if(playerAniControl == null)
			return;
		if(partAnimator == null)
			return;
		// Nothing happens until the animator has a current clip.
		if(partAnimator.CurrentClip == null)
			return;
			
        // The last-seen values start at their enum defaults, so the first playing frame calls
        // MotionChange unless the controller is already at both defaults.
        if (lastDirectionStatus != playerAniControl.directionStatus || lastActionStatus != playerAniControl.actionStatus)
        {
            lastDirectionStatus = playerAniControl.directionStatus;
            lastActionStatus = playerAniControl.actionStatus;
            this.MotionChange(playerAniControl.directionStatus, playerAniControl.actionStatus);
        }

        if (partAnimator.Library != lastAniLibrary)
        {
            lastAniLibrary = partAnimator.Library;
            this.MotionChange(playerAniControl.directionStatus, playerAniControl.actionStatus);
        }

		//animation completed
		if(lastActionStatus == PlayerAniConifg.actionStatus.ATTACK && this.name == "BODY")
		{
            // The attack clip plays with WrapMode.Once and stops on its last frame. Reaching that
            // frame sets the controller to IDEL, and the nested Update call plays the idle clip in
            // the same frame. The recursion stops because lastActionStatus is then IDEL.
            if (partAnimator.CurrentFrame >= partAnimator.CurrentClip.frames.Length - 1)
            {
				playerAniControl.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
				Update();
			}
		}
    }

	void MotionChange(PlayerAniConifg.directionStatus direction, PlayerAniConifg.actionStatus action)
	{
		string actionStr = action.ToString();
		string directionStr = string.Empty;

        PlayerAniConifg.directionStatus curDirection = direction;

        // The clip is looked up by the mapped direction, while the flip below tests the unmapped
        // curDirection.
        direction = PlayerAniConifg.getRealDirectionStatus(direction);

        // Clip names have the form direction_action; a WALK action, for example, gives a name
        // ending in _WALK.
        directionStr = direction.ToString() + "_" + actionStr; //the name of player action 

        tk2dSpriteAnimationClip actionClip = partAnimator.GetClipByName(directionStr);

        if (actionClip != null)//Animator has this action
        {
            partAnimator.Play(directionStr);
            partAnimator.PlayFromFrame(0);
			// Attack clips play once so the BODY check in Update can see the last frame; every
			// other action loops.
			partAnimator.CurrentClip.wrapMode = action == PlayerAniConifg.actionStatus.ATTACK ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop;

            // This one library is played without the facing rotation below.
            if (partAnimator.Library.name == "s_30002_animation")
            {
                return;
            }
            
            // West-facing directions are shown by turning the part 180 degrees about Y; every
            // other direction resets the rotation to zero.
            if (curDirection == PlayerAniConifg.directionStatus.WEST || curDirection == PlayerAniConifg.directionStatus.NORTHWEST || curDirection == PlayerAniConifg.directionStatus.SOUTHWEST)
            {
                transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }
    }
}
