/*
 * Builds a preview hero from three stacked tk2d animators (body, weapon and wing) and plays their
 * direction-and-action clips. Each part's animation library is looked up first as a local prefab
 * and otherwise requested from AniResManager. In that second case, a load callback assigns the
 * library later. _partResIDs holds the current asset of each part, so callbacks and reference
 * releases use the right ID. Skill previews run as nested coroutines: a career picks three config
 * IDs, each config yields up to three effect assets, and FxMove shows one effect at a time before
 * the hero returns to idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using System;
using Config;
using NetProtocol;

public class HeroModel : MonoBehaviour {

	public  tk2dSpriteAnimator body;
	public  tk2dSpriteAnimator weapon;
	public  tk2dSpriteAnimator wing;
    /// <summary>
    /// Single live skill effect; FxMove destroys it before creating the next one.
    /// </summary>
    private tk2dSpriteAnimator _skillFx;
	/// <summary>
	/// Asset and type of the last part loaded, whichever part that was.
	/// </summary>
	private string _AnimationResID ;//当前资源ID
	private AnimationResData.AniType _AnimationType  ;
    /// <summary>
    /// Previous asset of the part being updated, released by disposeRes.
    /// </summary>
    private string lastAnimationResId;
    private AnimationResData.AniType lastAnimationType;
    /// <summary>
    /// Current asset per part, read by the load callbacks to fetch the right library.
    /// </summary>
    private Dictionary<AnimationResData.AniType, string> _partResIDs = new Dictionary<AnimationResData.AniType, string>();

    /// <summary>
    /// Prefix added only to the career-based body asset IDs.
    /// </summary>
    private string animatiomprefix = "s_";

	private PlayerAniConifg.actionStatus _actionStatus;
	private PlayerAniConifg.directionStatus _directionStatus;

	public bool enableClick = false;

    /// <summary>
    /// Wing offsets by sex, applied once the wing library is set.
    /// </summary>
    private Vector3 manWingLoaclPos = new Vector3( 0f, 62.5f, 0f );
    private Vector3 womanWingLoaclPos = new Vector3( 0f, 65f, 0f );

    /// <summary>
    /// Warrior passes startPosWarrior as both ends, so its effect does not move.
    /// </summary>
    private Vector3 startPosWarrior = new Vector3( -5f, 60f, 0f );
    private Vector3 scaleWarrior = new Vector3(60f, 60f, 1f);
    /// <summary>
    /// Used by DoSkill for any single-asset config, as both tween duration and wait time.
    /// </summary>
    private float delayOneHit = 0.7f;
    
    private Vector3 startPosMagician = new Vector3( 0f, 30f, 0f );
    private Vector3 endPosMagician = new Vector3(102f, -16.5f, 0f);
    private Vector3 scaleMagician = new Vector3(25f, 25f, 1f);
    /// <summary>
    /// Step durations for three-asset configs; the double-hit pair below serves two-asset configs.
    /// </summary>
    private float delayTripleHits1 = 0.1f;
    private float delayTripleHits2 = 0.5f;
    private float delayTripleHits3 = 0.1f;

    private Vector3 startPosTaoist = new Vector3(0f, 30f, 0f);
    private Vector3 endPosTaoist = new Vector3(102f, -16.5f, 0f);
    private Vector3 scaleTaoist = new Vector3(25f, 25f, 1f);
    private float delayDoubleHits1 = 0.2f;
    private float delayDoubleHits2 = 0.5f;
	/// <summary>
	/// Career and sex choose a fixed body asset. Weapon and wing come from local resource configs,
	/// and an ID of 0 or less leaves that part unchanged.
	/// </summary>
	public void InitHeroModel (int career,int sex, int weaponConfigID,int wingConfigID)
	{
        _UpdateBody( career, sex );
		_UpdateWeapon (weaponConfigID);
		_UpdateWing (0, wingConfigID);
	}

    public void InitHeroModel(int bodyConfigID, int weaponConfigID, int wingConfigID)
    {
        _UpdateBody(bodyConfigID);
        _UpdateWeapon(weaponConfigID);
        _UpdateWing(0, wingConfigID);
    }

    /// <summary>
    /// Any career other than warrior or mage gets the third asset. For a warrior, bodyResID is
    /// s_p_101100011 and the library is loaded from
    /// Animation/hero_new/s_p_101100011/s_p_101100011_animation.
    /// </summary>
    private void _UpdateBody( int career, int sex)
    {
        
        string bodyConvertRes;
        if (career == ConfigGroup.CAREER_WARRIOR)
        {
            bodyConvertRes = "p_101100011";
        }
        else if (career == ConfigGroup.CAREER_MAGE)
        {
            bodyConvertRes = "p_101200012";
        }
        else
        {
            bodyConvertRes = "p_101300013";
        }
        

        string bodyResID = animatiomprefix + bodyConvertRes;
        string path = "Animation/hero_new/" + bodyResID + "/";
        bool enable = _UpdatePartView(bodyResID, path, AnimationResData.AniType.clothes, body, BodyResLoadComp);
        // The body stays hidden when no library was available at once; BodyResLoadComp shows it
        // later.
        body.gameObject.SetActive(enable);
    }

	private void _UpdateBody (int configID = 0)
	{
		// An ID of 0 or less, or a missing config, leaves the body unchanged; res1 holds the asset
		// name.
		if(configID > 0)
		{
			LocalResourceCfg config =  ManagerTemplate<LoginDataManager>.instance.getLocalResCfg(configID);
			if(config != null)
            {
                _UpdatePartView(config.res1, AnimationResData.AniType.clothes);
            }
		}

	}

	private void _UpdateWeapon (int configID = 0)
	{
		if(configID > 0)
		{
            LocalResourceCfg config = ManagerTemplate<LoginDataManager>.instance.getLocalResCfg(configID);
            if (config != null)
            {
                _UpdatePartView(config.res1, AnimationResData.AniType.weapon);
            }
        }
	}

	/// <summary>
	/// sex is the first parameter, so callers pass sex first and the wing config ID second.
	/// </summary>
	private void _UpdateWing (int sex, int configID = 0)
	{
		if(configID > 0)
        {
            LocalResourceCfg config = ManagerTemplate<LoginDataManager>.instance.getLocalResCfg(configID);
            if (config != null)
            {
                // Placed only when the library is available at once; a wing that arrives through
                // WingResLoadComp keeps its previous position.
                if(_UpdatePartView(config.res1, AnimationResData.AniType.wing))
                {
                    wing.gameObject.transform.localPosition = sex == ConfigGroup.SEX_MAN ? manWingLoaclPos : womanWingLoaclPos;
                }
                
            }
        }
	}

	/// <summary>
	/// 部件资源刷新
	/// </summary>
	/// <param name="assetName">资源名</param>
	/// <param name="aniType">部件类型</param>
	public bool _UpdatePartView (string assetName, AnimationResData.AniType aniType)
	{
        // A null or empty name returns false without touching the part.
        if (string.IsNullOrEmpty(assetName))
        {
            return false;
        }

		tk2dSpriteAnimator partAnimator = null;
		string path = string.Empty;
        bool enable = false;
        System.Action onLoadComp = null;

		switch (aniType) {
			case AnimationResData.AniType.weapon:
				partAnimator = weapon;
				onLoadComp = WeaponResLoadComp;
				path = path + ResConfig.WEAPON_ANI_PATH;
				break;
			case AnimationResData.AniType.clothes:
                partAnimator = body;
                onLoadComp = BodyResLoadComp;
                path = path + ResConfig.HERO_ANI_PATH;
				break;
			case AnimationResData.AniType.wing:
				partAnimator = wing;
				onLoadComp = WingResLoadComp;
				path = path + ResConfig.WING_ANI_PATH;
				break;
			default:
				break;
		}

		// Unknown part types leave partAnimator null, so the method returns false with no change.
		// Otherwise the result also sets the part active or hidden.
		if(partAnimator != null)
		{
            enable = _UpdatePartView(assetName, path + assetName + "/", aniType, partAnimator, onLoadComp);
            partAnimator.gameObject.SetActive(enable);
        }
        return enable;
	}

    private void disposeRes()
    {
        // When the part had no earlier asset, lastAnimationResId is null.
        ManagerTemplate<AniResManager>.instance.reduceCount(lastAnimationResId);
    }

    /// <summary>
    /// Swaps the tracked resource ID and type and then releases the previous one of the same part.
    /// _AnimationResID holds only the last part loaded, whatever its kind, while the previous ID
    /// to release is looked up per part type.
    /// </summary>
    private bool _UpdatePartView(string assetName, string path, AnimationResData.AniType aniType, tk2dSpriteAnimator partAnimator, System.Action OnResLoadComp = null)
    {
        // TryGetValue writes null when the part has no entry yet.
        _partResIDs.TryGetValue(aniType, out lastAnimationResId);
        // Takes the previous _AnimationType, which may belong to a different part.
        lastAnimationType = _AnimationType;
        _partResIDs[aniType] = assetName;
        
        _AnimationResID = assetName;
        _AnimationType = aniType;

        string resPath = path + _AnimationResID + "_animation";

        tk2dSpriteAnimation tkAnimation = null;
        // The local prefab path is tried first. Otherwise AniResManager may return null now and
        // call OnResLoadComp when the load completes.
        UnityEngine.Object obj = Pool.GetPrefab(resPath);
        if (obj != null)
        {
            tkAnimation = (obj as UnityEngine.GameObject).GetComponent<tk2dSpriteAnimation>();
        }
        else
        {
            JZLog.Log(" 注意！！！角色创建时的动画需要放在本地", string.Empty);
            tkAnimation = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(assetName, aniType, OnResLoadComp);
            
        }

        // The old asset is released only after the new one has been requested.
        disposeRes();

        // On false the animator keeps its old Library until the callback replaces it.
        if (tkAnimation != null)
        {
            partAnimator.Library = tkAnimation;
            return true;
        }
        else
        {
            return false;
        }
    }

	/// <summary>
	/// 资源加载完成回调
	/// </summary>
	private void BodyResLoadComp ()
	{
		// Fetches the part's current asset rather than the one that finished, so a late completion
		// binds the latest request if it is loaded. Comparing libraries avoids reassigning the
		// same library.
		tk2dSpriteAnimation animAsset = ManagerTemplate<AniResManager>.instance.GetAssetAnimation (_partResIDs[AnimationResData.AniType.clothes], AnimationResData.AniType.clothes);
		if(animAsset != null)
		{
            if (body.Library != animAsset)
            {
                body.Library = animAsset;
                body.gameObject.SetActive(true);
            }
		}
	}

	/// <summary>
	/// 资源加载完成回调
	/// </summary>
	private void WeaponResLoadComp ()
	{
		// Same pattern as BodyResLoadComp, for the weapon part.
		tk2dSpriteAnimation animAsset = ManagerTemplate<AniResManager>.instance.GetAssetAnimation (_partResIDs[AnimationResData.AniType.weapon], AnimationResData.AniType.weapon);

        if (animAsset != null)
		{
            if (weapon.Library != animAsset)
            {
                weapon.Library = animAsset;
                weapon.gameObject.SetActive(true);
            }
		}
	}

	/// <summary>
	/// 资源加载完成回调
	/// </summary>
	private void WingResLoadComp ()
	{
		// Same pattern for the wing; the sex offset from _UpdateWing is not applied here.
		tk2dSpriteAnimation animAsset = ManagerTemplate<AniResManager>.instance.GetAssetAnimation (_partResIDs[AnimationResData.AniType.wing], AnimationResData.AniType.wing);

        if (animAsset != null)
		{
            if (wing.Library != animAsset)
            {
                wing.Library = animAsset;
                wing.gameObject.SetActive(true);
            }
		}
	}

    public void PlayTest()
    {
        _PlayAnimation(body, PlayerAniConifg.directionStatus.SOUTH, PlayerAniConifg.actionStatus.IDEL);
    }

    private void _PlayAnimation(tk2dSpriteAnimator animator, PlayerAniConifg.directionStatus dir, PlayerAniConifg.actionStatus status)
    {
        // The clip name joins direction and action, for example SOUTH_WALK; a missing clip leaves
        // the animator playing what it had.
        string animation = dir.ToString() + "_" + status.ToString();
        tk2dSpriteAnimationClip clip = animator.GetClipByName(animation);
        if (clip != null)
        {
            animator.Play(clip);
        }
    }

	public void PlayWalk (PlayerAniConifg.directionStatus dir)
	{
		// Action and direction are recorded for OnClick's toggle; the wing is not animated.
		_actionStatus = PlayerAniConifg.actionStatus.WALK;
		_directionStatus = dir;

        _PlayAnimation( body, dir, PlayerAniConifg.actionStatus.WALK );
        _PlayAnimation( weapon, dir, PlayerAniConifg.actionStatus.WALK );
	}

	public void PlayIdle (PlayerAniConifg.directionStatus dir)
	{
		_actionStatus = PlayerAniConifg.actionStatus.IDEL;
		_directionStatus = dir;

        _PlayAnimation( body, dir, PlayerAniConifg.actionStatus.IDEL );
        _PlayAnimation( weapon, dir, PlayerAniConifg.actionStatus.IDEL );
	}

    private void _PlaySkill(PlayerAniConifg.directionStatus dir)
    {
        _PlayAnimation(body, dir, PlayerAniConifg.actionStatus.ATTACK);
        _PlayAnimation(weapon, dir, PlayerAniConifg.actionStatus.ATTACK);
    }

    public static HeroModel CreateHeroModel(GameObject go)
    {
        return CreateHeroModel(go, Vector3.zero, Vector3.one);
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    /// <returns></returns>
    public static HeroModel CreateHeroModel(GameObject go, Vector3 position, Vector3 scale)
    {
        // Parented under go with the given local position and scale; returns null if the prefab
        // lacks a HeroModel component.
        GameObject obj = GameObject.Instantiate(Pool.GetPrefab("UI/Prefab/Role/HeroModel")) as GameObject;
        obj.transform.parent = go.transform;
        obj.transform.localPosition = position;
        obj.transform.localScale = scale;
        obj.gameObject.SetActive(true);
        return obj.GetComponent<HeroModel>();
    }

    

	void OnClick ()
	{
		// NGUI sends OnClick to objects with a collider. Idle switches to walk and any other state
		// to idle, keeping the last direction.
		if(enableClick)
		{
			if(_actionStatus == PlayerAniConifg.actionStatus.IDEL)
			{
				PlayWalk(_directionStatus);
			}
			else
			{
				PlayIdle(_directionStatus);
			}
		}
	}


    public void DoSkill(CreateCharItem.Career career, PlayerAniConifg.directionStatus dir)
    {
        // Stops every coroutine on this component, so a running skill sequence is cut off before
        // the new one starts. Its visible effect remains until the next FxMove destroys it.
        StopAllCoroutines();
        switch (career)
        {
            case CreateCharItem.Career.Warrior:
                StartCoroutine(DoSkill(47, 48, 49, dir, startPosWarrior, startPosWarrior, scaleWarrior ));
                break;
            case CreateCharItem.Career.Magician:
                StartCoroutine(DoSkill(50,51,52, dir, startPosMagician, endPosMagician, scaleMagician));
                break;
            case CreateCharItem.Career.Taoist:
                StartCoroutine(DoSkill(53,54,55, dir, startPosTaoist, endPosTaoist, scaleTaoist));
                break;
            default:
                break;
        }
    }

    private IEnumerator DoSkill(int configID_1, int configID_2, int configID_3, PlayerAniConifg.directionStatus dir, Vector3 startPos, Vector3 endPos, Vector3 scale)
    {
        // The three configs run back to back, each ending in PlayIdle before the next begins.
        yield return StartCoroutine(DoSkill(configID_1, startPos, endPos, dir, scale));
        yield return StartCoroutine(DoSkill(configID_2, startPos, endPos, dir, scale));
        yield return StartCoroutine(DoSkill(configID_3, startPos, endPos, dir, scale));
    }

    private IEnumerator DoSkill(int configID, Vector3 startPos, Vector3 endPos, PlayerAniConifg.directionStatus dir, Vector3 scale)
    {
        if (configID > 0)
        {
            _PlaySkill(dir);
            LocalResourceCfg config = ManagerTemplate<LoginDataManager>.instance.getLocalResCfg(configID);
            // Counts filled slots, not positions. For example res1 "a", res2 "0" and res3 null
            // give 1, so res1 plays at startPos for delayOneHit. A null config gives 0 and skips
            // straight to PlayIdle.
            int states = _AnimationTotalStates(config);
            switch (states)
            {
                case 1:
                    {
                        // With one state only res1 is checked, so a config whose single filled
                        // slot is res2 or res3 shows nothing.
                        if (!_IsNullOrEmpty(config.res1))
                        {
                            yield return StartCoroutine(FxMove(config.res1, startPos, startPos, delayOneHit, dir, scale));
                        }
                    }
                    break;
                case 2:
                    {
                        if (!_IsNullOrEmpty(config.res1))
                        {
                            yield return StartCoroutine(FxMove(config.res1, startPos, startPos, delayDoubleHits1, dir, scale));
                        }

                        if (!_IsNullOrEmpty(config.res2))
                        {
                            yield return StartCoroutine(FxMove(config.res2, endPos, endPos, delayDoubleHits2, dir, scale));
                        }
                    }
                    break;
                case 3:
                    {
                        // Three assets: res1 stays at start, res2 moves from start to end, and
                        // res3 stays at end.
                        if (!_IsNullOrEmpty(config.res1))
                        {
                            yield return StartCoroutine(FxMove(config.res1, startPos, startPos, delayTripleHits1, dir, scale));
                        }
                        if (!_IsNullOrEmpty(config.res2))
                        {
                            yield return StartCoroutine(FxMove(config.res2, startPos, endPos, delayTripleHits2, dir, scale));
                        }
                        if (!_IsNullOrEmpty(config.res3))
                        {
                            yield return StartCoroutine(FxMove(config.res3, endPos, endPos, delayTripleHits3, dir, scale));
                        }
                    }
                    break;
            }

            //播放完成
            PlayIdle(dir);
        }
        // A config ID of 0 or less only yields one frame.
        yield return null;
    }

    private IEnumerator FxMove(string assetName, Vector3 startPos, Vector3 endPos, float duration, PlayerAniConifg.directionStatus dir, Vector3 scale)
    {
        if (_skillFx != null)
        {
            // DestroyImmediate removes the previous effect at once, so only one effect exists at a
            // time.
            GameObject.DestroyImmediate(_skillFx.gameObject);
        }

        UnityEngine.Object fxObject = Pool.GetPrefab(ResConfig.HERO_MODEL_SKILL_EFFECT);
        UnityEngine.Object animationObject = Pool.GetPrefab("Animation/Effect/" + assetName + "/" + assetName + "_animation");
        // If either prefab is missing, nothing is shown but the full duration is still waited.
        if(fxObject != null && animationObject != null)
        {
            GameObject fx = GameObject.Instantiate(fxObject) as GameObject;
            fx.transform.parent = gameObject.transform;
            fx.transform.localPosition = startPos;
            fx.transform.localScale = scale;
            TweenPosition tweenPosition = fx.AddComponent<TweenPosition>();
            tweenPosition.from = startPos;
            tweenPosition.to = endPos;
            tweenPosition.duration = duration;

            _skillFx = fx.GetComponent<tk2dSpriteAnimator>();
            _skillFx.Library = (animationObject as GameObject).GetComponent<tk2dSpriteAnimation>();
            _skillFx.DefaultClipId = 0;
            // The clip is named after the direction alone, for example SOUTH; otherwise the
            // default clip, index 0, plays.
            tk2dSpriteAnimationClip tkClip = _skillFx.GetClipByName(dir.ToString());
            if (tkClip == null) tkClip = _skillFx.DefaultClip;
            _skillFx.gameObject.SetActive(true);
            _skillFx.Play(tkClip);
            tweenPosition.PlayForward();
        }

        yield return new WaitForSeconds(duration);

        if (_skillFx != null)
        {
            // The effect is hidden rather than destroyed; the next FxMove destroys it.
            _skillFx.gameObject.SetActive(false);
        }
    }


    //技能资源接口
    private int _AnimationTotalStates(LocalResourceCfg config)
    {
        // Starts at 3 and subtracts one per empty slot; a null config gives 0.
        if (config != null)
        {
            int states = 3;
            if (_IsNullOrEmpty(config.res3))
            {
                states--;
            }
            if (_IsNullOrEmpty(config.res2))
            {
                states--;
            }
            if (_IsNullOrEmpty(config.res1))
            {
                states--;
            }
            return states;
        }
        else
        {
            return 0;
        }

    }

    private bool _IsNullOrEmpty(string value)
    {
        // "0" counts as empty, as do null and "".
        return value == null || value.Equals(string.Empty) || value.Equals("0");
    }
}
