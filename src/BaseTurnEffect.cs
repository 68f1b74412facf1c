/*
 * Plays the three visual stages of a turn-based skill cast, each as an ITickObject ticked by
 * ZALMERIOBaseEngine. The base class loads the skill config on first use and picks the stage's
 * resource ID from beginResId, flyResId or endResId, with "0" meaning the stage has no effect. It
 * also loads the animation library and spawns a pooled sprite that uses it. Stage 1 plays the
 * caster effect once and then removes itself. Stage 2 either flies an effect toward the target and
 * counts ticks, or skips ahead; both paths end by queuing Stage 3. Stage 3 pops the damage number,
 * updates HP and plays the hit effect on the target.
 */
using UnityEngine;
using System;
using PrireLin.Interfaces;
using PrireLin;


/// <summary>
/// 技能基础表现类
/// 子类：
/// 阶段1：技能释放者阶段 TurnEffectStage1
/// 阶段2：技能飞行阶段  TurnEffectStage2
/// 阶段3：技能接受阶段  TurnEffectStage3
/// </summary>
public class BaseTurnEffect : ITickObject
{
	
	protected GameObject releasePlayer;

    protected GameObject targetPlayer;

    protected long effectSkillId;

    /// <summary>
    /// Set to 1, 2 or 3 by each subclass; it selects which resource list GetSkillEffectResID reads,
    /// and any other value yields "0".
    /// </summary>
    protected int EffectStage;

    /// <summary>
    /// Loaded on first SkillRes access; while the lookup returns null it stays null and is retried
    /// on every access.
    /// </summary>
    private tk2dSpriteAnimation effectRes;

    /// <summary>
    /// Filled by GetSkillData; GetSkillDirection reads this field directly, so GetSkillData must
    /// have run first (SkillRes and GetSkillEffectResID both call it).
    /// </summary>
    private Config.Skillcfg skillcfg;
	
	protected GameObject effectLayer;

    protected TurnBaseFightAction curAction;

	public BaseTurnEffect(GameObject release,GameObject target,TurnBaseFightAction action,int stage) 
	{
		releasePlayer = release;
		targetPlayer = target;
        curAction = action;
		EffectStage = stage;
        effectSkillId = action.skillID;
		// Looked up by path on every construction; Stage 3 spawns its hit effect under this layer
		// first.
		effectLayer = GameObject.Find(ResConfig.MAP_PATH);
	}
	
	public virtual void Update()
	{
	}

    /// <summary>
    /// Tries GetSkillCfg(id) and, if that gives null, GetSkillCfg(id, 1); a non-null result is
    /// cached, while a null result is looked up again on the next call.
    /// </summary>
    protected Config.Skillcfg GetSkillData()
    {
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

    /// <summary>
    /// Precondition: skillcfg is already loaded; this does not call GetSkillData itself.
    /// </summary>
    protected int GetSkillDirection()
    {
        return skillcfg.direction;
    }
	
    /// <summary>
    /// Only the first entry of the stage's list is used, and "0" doubles as "no effect". For
    /// example, stage 2 with an empty flyResId returns "0", so CanEffectStage is false and Stage 2
    /// hands over to Stage 3 at once.
    /// </summary>
    protected string GetSkillEffectResID() 
    {
        if (GetSkillData() == null)
        {
            return "0";
        }

        if (EffectStage == 1)
        {
            if (skillcfg.beginResId == null || skillcfg.beginResId.Count == 0)
            {
                return "0";
            }
            return skillcfg.beginResId[0].effectResId;
        }
        else if (EffectStage == 2)
        {
            if (skillcfg.flyResId == null || skillcfg.flyResId.Count == 0)
            {
                return "0";
            }
            return skillcfg.flyResId[0].effectResId;
        }
        else if(EffectStage == 3)
        {
            if (skillcfg.endResId == null || skillcfg.endResId.Count == 0)
            {
                return "0";
            }
            return skillcfg.endResId[0].effectResId;
        }
        return "0";
    }

    protected bool CanEffectStage()
    {
        return GetSkillEffectResID() != "0";
    }

    protected GameObject GetSkillEffect(Transform parent)
    {
        return GetSkillEffect(parent, ResConfig.MAP_SKILL_EFFECT);
    }

    /// <summary>
    /// Takes a pooled sprite and points its animator at SkillRes, so clips can be found by the
    /// resource ID's name. It also strips any Recycler component and forces sorting order 15 so the
    /// effect draws above lower orders.
    /// </summary>
    protected GameObject GetSkillEffect(Transform parent,string res)
    {
        GameObject skillView = Pool.Get(res, parent);
        tk2dSpriteAnimator skillViewAnimate = skillView.GetComponent<tk2dSpriteAnimator>();
        if (skillView.GetComponent<Recycler>() != null)
            GameObject.Destroy(skillView.GetComponent<Recycler>());

        tk2dSprite skillViewSprite = skillView.GetComponent<tk2dSprite>();
        skillViewSprite.SortingOrder = 15;//最上层
        skillViewAnimate.Library = SkillRes;

        //声音
        if (curAction.releaseID == PlayerManager.me.id)
        {
            MusicManager.instance.PlayMusic(effectSkillId.ToString() + "_" + EffectStage.ToString(), 10f, -1f, null);
        }

        return skillView;
    }

    protected tk2dSpriteAnimation SkillRes
    {
        get 
        {
            if (effectRes == null)
            {
                effectRes = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(GetSkillEffectResID(), AnimationResData.AniType.skill);
            }
            // Logs only when the stage has a real resource ID but its animation could not be
            // loaded.
            if (CanEffectStage() && effectRes == null)
            {
                JZLog.LogError(effectRes + "--------------------skill effect res not found!!!!!!--------------------------" + "Animation/Effect/" + GetSkillEffectResID() + "_animation");
            }
            return effectRes; 
        }
    }

    /// <summary>
    /// Base readiness is just "animation library loaded"; subclasses add their null checks on the
    /// players.
    /// </summary>
    public virtual bool CanEffectSkill()
    {
        if (SkillRes == null) return false;
        return true;
    }
}

//技能释放者阶段
/// <summary>
/// 技能释放者阶段
/// </summary>
public class TurnEffectStage1 : BaseTurnEffect
{
    /// <summary>
    /// Guards EffectSkill so the caster effect is spawned at most once.
    /// </summary>
    private bool IsSkillEffected = false;
    public TurnEffectStage1(GameObject releaseUser, TurnBaseFightAction action)
        : base(releaseUser, null, action, 1)
    {
        
    }
    public override void Update()
    {
        // Removes itself on the first tick, so this stage acts once; if its conditions fail on
        // that tick, the caster effect is skipped.
        ZALMERIOBaseEngine.RemoveTickObject(this);
        if (!IsSkillEffected && CanEffectSkill() & CanEffectStage()) EffectSkill();
    }
    
	public override bool CanEffectSkill()
	{
        return base.CanEffectSkill() && releasePlayer != null;
	}
    protected void EffectSkill()
	{
        IsSkillEffected = true;
        TurnBasedAniController playerView = releasePlayer.GetComponent<TurnBasedAniController>();
        TurnBasedPlayerView playerInfo = releasePlayer.GetComponent<TurnBasedPlayerView>();

        GameObject tmpEffectLayer = playerInfo.UEffectLayer;

        GameObject skillView = GetSkillEffect(tmpEffectLayer.transform, ResConfig.MAP_SKILL_EFFECT_ARENA);
        tk2dSpriteAnimator skillAni = skillView.GetComponent<tk2dSpriteAnimator>();


        string strEffectRes = GetSkillEffectResID();

        //用特殊处理
        int direction = GetSkillDirection();
        // A skill direction of 8 chooses the clip by the caster's facing, mapped through
        // getRealDirectionStatus. Other directions use the clip named after the resource ID.
        if (direction == 8)
        {
            PlayerAniConifg.directionStatus dirction = playerView.directionStatus;

            dirction = PlayerAniConifg.getRealDirectionStatus(dirction);//4方向无右侧动作做特殊处理

            skillAni.DefaultClipId = skillAni.GetClipIdByName(dirction.ToString());
        }
        else
        {
            skillAni.DefaultClipId = skillAni.GetClipIdByName(strEffectRes);
        }

        skillAni.SetFrame(0);
        skillAni.Play(); //正常播放

        // For direction 8, the effect is mirrored horizontally when the caster is not the local
        // player. Mathf.Abs forces the sign, so a pooled object that kept a flipped scale still
        // ends up correct.
        if (direction == 8)
        {
            if (playerInfo.playerInfo.id != PlayerManager.me.id)
            {
                skillView.transform.localScale = new Vector3(-Mathf.Abs(skillView.transform.localScale.x), skillView.transform.localScale.y, skillView.transform.localScale.z);
            }
            else
            {
                skillView.transform.localScale = new Vector3(Mathf.Abs(skillView.transform.localScale.x), skillView.transform.localScale.y, skillView.transform.localScale.z);
            }
        }

        skillView.transform.position = skillView.transform.position + Vector3.up * 0.1f;
    }


}
/// <summary>
/// 技能飞行阶段
/// </summary>
public class TurnEffectStage2: BaseTurnEffect
{
	/// <summary>
	/// Ticks counted since the flying effect spawned; compared against flyIndex to decide when the
	/// flight is over.
	/// </summary>
	private int index;

    private GameObject skillView;
    private float flyIndex;
    public TurnEffectStage2(GameObject releaseUser,GameObject target, TurnBaseFightAction action)
        : base(releaseUser,target, action, 2)
    {
	}
    public override bool CanEffectSkill()
    {
        return base.CanEffectSkill() && targetPlayer != null && releasePlayer != null;
    }
	
	/// <summary>
	/// Every failure path skips to Stage 3. Only the three listed resource IDs fly. The first tick
	/// spawns the effect, and later ticks post-increment index until it exceeds flyIndex. With
	/// distance 1.5, flyIndex is 3: the checks at index 0 to 3 fail, and the check at 4 is true, so
	/// the view is destroyed on the fifth tick after spawning.
	/// </summary>
	public override void Update()
	{
        if (!CanEffectSkill())
        {
            ZALMERIOBaseEngine.RemoveTickObject(this);

            ZALMERIOBaseEngine.AddTickObject(new TurnEffectStage3(releasePlayer, targetPlayer, curAction));
        }
        else if (!CanEffectStage())
        {
            ZALMERIOBaseEngine.RemoveTickObject(this);
            ZALMERIOBaseEngine.AddTickObject(new TurnEffectStage3(releasePlayer, targetPlayer, curAction));
        }
        else
        {
            string effectres = GetSkillEffectResID();
            //带飞行效果的技能
            if (effectres == "20001_2" || effectres == "20002_2" || effectres == "20003_2")
            {
                if (skillView == null)
                {
                    EffectSkill();
                }
                else if (index++ > flyIndex)
                {
                    ZALMERIOBaseEngine.RemoveTickObject(this);
                    MonoBehaviour.Destroy(skillView);
                    ZALMERIOBaseEngine.AddTickObject(new TurnEffectStage3(releasePlayer, targetPlayer, curAction));
                }
            }
            else
            {
                ZALMERIOBaseEngine.RemoveTickObject(this);
                ZALMERIOBaseEngine.AddTickObject(new TurnEffectStage3(releasePlayer, targetPlayer, curAction));
            }
        }
	}

    protected void EffectSkill()
    {
        TurnBasedAniController playerView = releasePlayer.GetComponent<TurnBasedAniController>();
        TurnBasedPlayerView playerInfo = releasePlayer.GetComponent<TurnBasedPlayerView>();
        TurnBasedPlayerView tPlayerInfo = targetPlayer.GetComponent<TurnBasedPlayerView>();
        GameObject parnetEffectLayer = playerInfo.UEffectLayer;

        skillView = GetSkillEffect(parnetEffectLayer.transform, ResConfig.MAP_SKILL_EFFECT_ARENA);

        //释放技能时，清这个动画
        MonoBehaviour.Destroy(skillView.GetComponent<AnimationWathcher>());

        tk2dSpriteAnimator effAni = skillView.GetComponent<tk2dSpriteAnimator>();
        string effectres = GetSkillEffectResID();
        effAni.Play(effAni.GetClipByName(effectres));

        // The vector from target to releaser gives an atan2 angle in degrees, and a per-resource
        // offset is then added. With the releaser directly right of the target, delta is (1,0),
        // giving 0°; "20001_2" then adds 180 for a final 180°.
        Vector3 deltaPos = releasePlayer.transform.position - targetPlayer.transform.position;
        //飞行技能的角度重新计算。跟当前技能的位置相关
        float extraAngel=0;
        if (effectres == "20001_2" || effectres == "20002_2" || effectres == "20003_2")
        {
            extraAngel = 180;
        }
        else if(effectres == "150016_2")
        {
            extraAngel = 270;
        }
        else
        {
            extraAngel = 90;
        }

        float angle = Mathf.Atan2(deltaPos.y, deltaPos.x) / (float)Math.PI * 180 + extraAngel;
        Vector3 targetPos = targetPlayer.transform.position - releasePlayer.transform.position;
        // Distance in world units drives two timings: flyIndex (2 × distance ticks) and the tween
        // length (0.4 × distance seconds).
        float time = targetPos.magnitude;
        //到逻辑位置到一半，编辑触发继续逻辑
        flyIndex = time * 2;
        //技能释放时面对目标
        playerView.changeActionStatus(PlayerAniConifg.actionStatus.ATTACK);
		
        skillView.RotateTo(new Vector3(0, 0, angle), 0, 0);
        skillView.MoveTo(tPlayerInfo.body.transform.position + Vector3.down * 0.1f, time * 0.4f, 0);
        //设置一个偏移量
        skillView.transform.localPosition = playerInfo.body.transform.localPosition + Vector3.down * 0.1f;
    }
}
/// <summary>
/// 技能接受阶段
/// </summary>
public class TurnEffectStage3 : BaseTurnEffect
{

    public TurnEffectStage3(GameObject releaseUser,GameObject target, TurnBaseFightAction action)
        : base(releaseUser, target, action, 3)
    {

    }

    /// <summary>
    /// Removes itself first so it acts once. Damage is always shown when there is a target, and the
    /// hit effect plays only when a resource exists and the target is present.
    /// </summary>
    public override void Update()
    {
        ZALMERIOBaseEngine.RemoveTickObject(this);
        EffectHurt();
        if (CanEffectStage() && CanEffectSkill()) EffectSkill();
    }

    private void EffectHurt()
    {
        //处理伤害
        if (targetPlayer != null)
        {
            TurnBasedPlayerView tPlayerInfo = targetPlayer.GetComponent<TurnBasedPlayerView>();
            GameObject playerName = tPlayerInfo.playerName.gameObject;

            GameObject numberPop = Pool.Get(ResConfig.NUMBER_POP_EFFECT, playerName.transform);
            NumberPopView numberPopView = numberPop.GetComponent<NumberPopView>();
            numberPopView.Reset();
            numberPopView.InitWithPlayViewPosition(playerName.transform.localPosition);

            // Pop direction comes from the releaser's offset from the target, when a releaser exists.
            Vector3 start = releasePlayer != null ? releasePlayer.transform.localPosition - targetPlayer.transform.localPosition : Vector3.zero;
            // The popup is scaled to 0.3 before its number and effect type are set.
            numberPop.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            numberPopView.SetNumber(curAction.hurtValue.ToString(), NumberPopView.ColorType.red);
            numberPopView.ShowAdd("-");
            numberPopView.SetEffectType(NumberPopView.EffectType.normalHurt, start);
            // hurtValue is cast to int before being passed to updateHP.
            tPlayerInfo.updateHP((int)curAction.hurtValue);
        }
    }

    public override bool CanEffectSkill()
    {
        return base.CanEffectSkill() && targetPlayer != null;
    }
    protected void EffectSkill()
    {
		if (targetPlayer != null)
        {
            TurnBasedPlayerView tPlayerInfo = targetPlayer.GetComponent<TurnBasedPlayerView>();

            GameObject skillView = GetSkillEffect(effectLayer.transform, ResConfig.MAP_SKILL_EFFECT_ARENA);

            tk2dSpriteAnimator skillAni = skillView.GetComponent<tk2dSpriteAnimator>();
            string strEffectRes = GetSkillEffectResID();

            skillAni.DefaultClipId = skillAni.GetClipIdByName(strEffectRes);
            skillAni.Play(skillAni.GetClipByName(strEffectRes));//正常播放

            NGUITools.AddChild(tPlayerInfo.UEffectLayer, skillView, false);
            // The two ifs are separate, so "120701_3" receives its own offset and also the else
            // branch's +0.1 up. In total it moves 0.46 up and 0.01 right.
            if (strEffectRes == "120701_3")
            {
                skillView.transform.position = skillView.transform.position + Vector3.up * 0.36f + Vector3.right * 0.01f;
                skillView.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            }
            if (strEffectRes == "110401_3")
            {
                skillView.transform.position = skillView.transform.position + Vector3.back;
                skillView.transform.position = skillView.transform.position + Vector3.down * 0.1f;
            }
            else
            {
                skillView.transform.position = skillView.transform.position + Vector3.up * 0.1f;
            }
        }
    }
}
