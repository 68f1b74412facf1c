/*
 * Base class for map skill-effect actions that run on the tick loop. The constructor records the
 * stage and resolves the releaser avatar and, when there is one, the target avatar through
 * MapSceneManager. The stage selects the begin, fly or end resource list in the skill config. The
 * config and the resource id are looked up once and cached, and hasSkillEffect, SkillRes,
 * CanEffectStage and CanEffectSkill all build on GetSkillEffectResID, so subclasses can test a
 * stage before spawning its effect with GetSkillEffect. Subclasses override EventTrigger, which
 * OnEventTrigger calls after setting isSkillEffectStart and before calling Update.
 */
using PrireLin;
using PrireLin.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using Config;

public class BaseEffectAction : ITickObject
{
    public enum EffectLayer
    {
        none = 0,
        Up = 1,
        Down = 2
    }

    protected GameObject releasePlayer;
    protected GameObject targetPlayer;
    protected long effectSkillId;

    protected MapAvatarData releaseAvatar;
    protected MapAvatarData targetAvatar;

    protected TargetsList12402 targetData;
    protected User12402 releaseData;
    /// <summary>
    /// Stage 1 reads beginResId, 2 reads flyResId and 3 reads endResId; any other value gives the
    /// resource id "0" and the layer -1.
    /// </summary>
    protected int EffectStage;

    private tk2dSpriteAnimation effectRes;
    private Skillcfg skillcfg;

    protected GameObject effectLayer;
    protected bool isSkillEffectStart = false;

    /// <summary>
    /// Set once in the constructor. When true, CanEffectStage does not require SkillRes to load,
    /// because the effect is loaded as a prefab by path.
    /// </summary>
    protected bool isFullSceneSkill = false;

    public BaseEffectAction(User12402 releaseUser, TargetsList12402 tData, int stage)
    {
        EffectStage = stage;
        targetData = tData;
        releaseData = releaseUser;
        effectSkillId = releaseUser.skill_id;

        // Captured once at construction; CanEffectSkill returns false while this is null.
        effectLayer = ManagerTemplate<MapSceneManager>.instance.SkillEffectLayer;

        // setFullSceneSkill reads effectSkillId, so it must run after the assignment above.
        setFullSceneSkill();
        if (releaseUser != null)
        {
            releaseAvatar = ManagerTemplate<MapSceneManager>.instance.getAvatarData(releaseUser.user_id, (PlayerData.PlayerType)releaseUser.user_type);
        }
        // A zero or negative target_id leaves targetAvatar null. The target is then a grid cell
        // (pos_x, pos_y), which is how TargetPos and TargetShadow treat it.
        if (targetData != null && targetData.target_id > 0)
        {
            targetAvatar = ManagerTemplate<MapSceneManager>.instance.getAvatarData(targetData.target_id, (PlayerData.PlayerType)targetData.target_type);
        }
        if (releaseAvatar != null)
        {
            releasePlayer = releaseAvatar.AvatarView;
        }
        if (targetAvatar != null)
        {
            targetPlayer = targetAvatar.AvatarView;
        }
    }

	/// <summary>
	/// 是否全屏技能
	/// </summary>
    private void setFullSceneSkill()
	{
		DataGroupSkillDetail groupSkill = ManagerTemplate<SkillManager>.instance.GetGroupSkillDetail((int)effectSkillId);
		// Only the exact value 1 marks a full-scene skill; a missing group detail leaves the flag
		// false.
		if (groupSkill != null && groupSkill.isFullScene == 1)
		{
			isFullSceneSkill =  true;
		}
	}

    public virtual void Update()
    {
    }

    protected Skillcfg GetSkillData()
    {
        // The first lookup passes only the skill id, and a second lookup with the extra argument 1
        // runs only if that returns null. A found config is cached, but a null result is looked up
        // again on every call.
        if (skillcfg == null)
        {
            skillcfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(effectSkillId);
        }
        if (skillcfg == null)
        {
            skillcfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(effectSkillId, 1);
        }
        return skillcfg;
    }

    protected int GetSkillDirection()
    {
        // Reads the cached skillcfg field directly, so GetSkillData or GetSkillEffectResID must
        // already have filled it.
        return skillcfg.direction;
    }

    string skillResId;

    protected string GetSkillEffectResID()
    {
        // Computed once. The "no effect" sentinel "0" is non-empty, so it is cached too, and later
        // calls never look at the config again.
        if (string.IsNullOrEmpty(skillResId))
        {
            if (GetSkillData() == null)
            {
                skillResId = "0";
            }
            else if (EffectStage == 1)
            {
                // Only the first entry of each stage's resource list is used.
                if (skillcfg.beginResId == null || skillcfg.beginResId.Count == 0)
                {
                    skillResId = "0";
                }
                else
                {
                    skillResId = skillcfg.beginResId[0].effectResId;
                }
            }
            else if (EffectStage == 2)
            {
                if (skillcfg.flyResId == null || skillcfg.flyResId.Count == 0)
                {
                    skillResId = "0";
                }
                else
                {
                    skillResId = skillcfg.flyResId[0].effectResId;
                }
            }
            else if (EffectStage == 3)
            {
                if (skillcfg.endResId == null || skillcfg.endResId.Count == 0)
                {
                    skillResId = "0";
                }
                else
                {
                    skillResId = skillcfg.endResId[0].effectResId;
                }
            }
            else
            {
                skillResId = "0";
            }
        }
        return skillResId;
    }

    protected int GetEffectLayer()
    {
        // Not cached, unlike the resource id. It returns the first stage resource's
        // effectPosition, which callers use as a sorting order, or -1 when there is no config or
        // no resource.
        if (GetSkillData() == null)
        {
            return -1;
        }
        if (EffectStage == 1)
        {
            if (skillcfg.beginResId == null || skillcfg.beginResId.Count == 0)
            {
                return -1;
            }
            return skillcfg.beginResId[0].effectPosition;
        }
        if (EffectStage == 2)
        {
            if (skillcfg.flyResId == null || skillcfg.flyResId.Count == 0)
            {
                return -1;
            }
            return skillcfg.flyResId[0].effectPosition;
        }
        if (EffectStage == 3)
        {
            if (skillcfg.endResId == null || skillcfg.endResId.Count == 0)
            {
                return -1;
            }
            return skillcfg.endResId[0].effectPosition;
        }
        return -1;
    }

    protected bool CanEffectStage()
    {
		// A regular skill needs both a resource id and a loaded animation library; a full-scene
		// skill only needs the id.
		if (!isFullSceneSkill)
		{
			if (hasSkillEffect() && SkillRes != null)
			{
				return true;
			}
			return false;
		}
		else
		{
			if (hasSkillEffect())
			{
				return true;
			}
			return false;
		}
    }

	protected GameObject GetSkillEffect(Transform parent, string effectName="")
	{
		// An empty name falls back to MAP_SKILL_EFFECT. The pooled object is always built from the
		// MAP_SKILL_EFFECT prefab, and its animator library is swapped to SkillRes only when the
		// stage has a resource.
		if (string.IsNullOrEmpty(effectName))
		{
			effectName = global::ResConfig.MAP_SKILL_EFFECT;
		}
		GameObject skillEffectObj = Pool.Get(effectName, global::ResConfig.MAP_SKILL_EFFECT, parent);
		
		tk2dSpriteAnimator skillAniator = skillEffectObj.GetComponent<tk2dSpriteAnimator>();
		
		if (hasSkillEffect())
		{
			skillAniator.Library = SkillRes;
		}
		return skillEffectObj;
	}

    protected void PlayerSkillSound()
    {
        // Plays only when the local player is the releaser, matched by either obj_id or user_id.
        // The clip key is the skill id and the stage, so skill 1001 at stage 2 plays "1001_2".
        if (releaseData.obj_id == PlayerManager.me.id || PlayerManager.me.id == releaseData.user_id)
        {
            MusicManager.instance.PlayMusic(effectSkillId + "_" + EffectStage, 10);
        }
    }

	private bool hasSkillEffect()
	{
		string resId = GetSkillEffectResID();
		if (string.IsNullOrEmpty(resId) || resId == "0")
		{
			return false;
		}
		return true;
	}

    protected tk2dSpriteAnimation SkillRes
    {
        get
        {
            // Loaded from AniResManager as a skill-type animation; a null result is fetched again
            // on the next access.
            if (effectRes == null)
            {
                string resId = GetSkillEffectResID();
                effectRes = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(resId, AnimationResData.AniType.skill);
            }
            return effectRes;
        }
    }
    public virtual bool CanEffectSkill()
    {
        // Both the scene-loaded flag and the effect layer must be present before any effect can be
        // built.
        if (!MapSceneManager.IsSceneLoaded || effectLayer == null)
        {
            return false;
        }
		if (!hasSkillEffect())
		{
			return false;
		}
        return true;
    }

    public Vector3 TargetPos
    {
        get
        {
            Vector3 pos = Vector3.zero;
            // For a cell target this is the cell centre. For an avatar it is the hit object's
            // position, or the body's position when the config attackPosition equals the bottom
            // constant.
            if (targetData.target_id <= 0)
            {
                pos = MapSceneManager.PathGrid.GetCellCenter(targetData.pos_x, targetData.pos_y);
            }
            else
            {
                pos = targetAvatar.PlayerView.hitObj.transform.position;
                Skillcfg data = GetSkillData();
                if(data != null && data.attackPosition == ConfigGroup.SKILL_ATTACK_POSITION_BOTTOM)
                {
                    pos = targetAvatar.PlayerView.body.transform.position;
                }
            }
            return pos;
        }
    }

    public float TargetPosY
    {
        get
        {
            float posY = 0f;
            if (targetData.target_id > 0)
            {
                // Returns 0 for cell targets. For an avatar with body local y 2 and BodyHeight
                // 130, the result is (2 - 100/65) + 130/2/65 ≈ (2 - 1.538) + 1 ≈ 1.462.
                posY = (targetAvatar.PlayerView.body.transform.localPosition.y - 100f / 65f) + targetAvatar.PlayerView.playerVO.BodyHeight / 2f / 65;
            }
            return posY;
        }
    }

    public Vector3 TargetShadow
    {
        get
        {
            Vector3 pos = Vector3.zero;
            if (targetData.target_id <= 0)
            {
                pos = MapSceneManager.PathGrid.GetCellCenter(targetData.pos_x, targetData.pos_y);
            }
            else
            {
                // Avatars use their shadow position, and cell targets use the cell centre, as in
                // TargetPos.
                pos = targetAvatar.PlayerView.shadow.transform.position;
            }
            return pos;
        }
    }

    public virtual void EventTrigger()
    {
    }

    protected void OnEventTrigger(params object[] args)
    {
        // Set before EventTrigger so that overrides and Update both see the effect as started.
        isSkillEffectStart = true;
        EventTrigger();
        Update();
    }
}
