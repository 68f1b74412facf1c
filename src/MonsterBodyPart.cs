/*
 * Sets up a monster's body animation and, for boss and super monsters, a ground effect. InitPart
 * starts from a PlayerVO and does nothing for non-monster types or missing table rows.
 * InitMonsterPart takes the row directly and loads it through NewUpdatePartView. The effect object
 * is created once under the parent transform, reused across inits, and returned to the pool in
 * ResetPart.
 */
using UnityEngine;
using Config;
using NetProtocol;

public class MonsterBodyPart : BasePart
{
    private const string bossEffectClipName = "BOSS_circle";    // 小BOSS范围效果
    private const string superEffectClipName = "BigMonster_circle";  // 大BOSS范围效果

    private Config.MonData monsterData;     // 怪物表数据

    /// <summary>
    /// This object is parented to this part's parent rather than to the part itself, so ResetPart
    /// has to recycle it explicitly.
    /// </summary>
    tk2dSpriteAnimator BossEffect;          // 彩色圆圈效果

    public override void InitPart(PlayerVO data)
    {
        vo = data;

        if (vo.type == PlayerData.PlayerType.Monster)
        {
            monsterData = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(vo.ConfigID);
            if (null != monsterData)
            {
                string resConfigID = monsterData.resourcesId.ToString();
                partAniFollow.UpdatePartView(resConfigID, ResConfig.MONSTER_ANI_PATH, AnimationResData.AniType.monster);

                // All three monster kinds get the same 65 scale. Only boss and super add the
                // effect, each with its own clip.
                if (monsterData.type == (int)MonsterManager.MonsterType.boss)
                {
                    gameObject.transform.localScale = new Vector3(65f, 65f, 1f);

                    // 显示彩色圆圈效果
                    initBossEffect(bossEffectClipName);
                }
                else if (monsterData.type == (int)MonsterManager.MonsterType.super)
                {
                    gameObject.transform.localScale = new Vector3(65f, 65f, 1f);

                    initBossEffect(superEffectClipName);
                }
                else
                {
                    gameObject.transform.localScale = new Vector3(65f, 65f, 1f);
                }
            }
        }
    }

    public override void InitMonsterPart(MonData data)
    {
        monsterData = data;
        string resConfigID = monsterData.resourcesId.ToString();

        // If partAniFollow is still null, this falls back to the AnimationFollow component on this
        // object.
        if (null == partAniFollow)
        {
            partAniFollow = gameObject.GetComponent<AnimationFollow>();
        }
        //SM上，不根据方向播放对应动作
        partAniFollow.NewUpdatePartView(resConfigID, ResConfig.MONSTER_ANI_PATH, AnimationResData.AniType.monster, string.Empty, false ,8);
    }

    void initBossEffect(string name)
    {
        if (null == BossEffect)
        {
            BossEffect = PlayerViewFactory.CreateBossEffect(gameObject.transform.parent);
        }

        // Setting the default clip and restarting from frame 0 means a reused effect starts over
        // cleanly when it switches clips.
        BossEffect.DefaultClipId = BossEffect.GetClipIdByName(name);
        BossEffect.Play(name);
        BossEffect.PlayFromFrame(0);
    }

    public override void ResetPart()
    {
        base.ResetPart();

        if (null != BossEffect)
        {
            Pool.Recycle(BossEffect.gameObject);
        }
        // Nulled so the next boss init gets a fresh effect from the factory.
        BossEffect = null;
    }
}
