/*
 * Holds the tick objects that react to combat hits on the map. PlayerHurtAction handles one server
 * hurt entry after its delay: it updates the local player's hurt state, refreshes the target's
 * health bar, shows damage numbers and hit effects, and queues a death action when the target has
 * died. HeroDeadAction waits a fixed number of ticks, clears movement, targeting and task state,
 * and opens the revive panel where the current scene allows it. PlayerFightStausConvert resets the
 * hurt state once the fight-status time has passed, and PlayerHurtDelayAction triggers
 * FightManager's delayed hurt playback.
 */
using UnityEngine;
using PrireLin.Interfaces;
using PrireLin;
using NetProtocol;

public class HeroDeadAction : ITickObject
{
    private string mKillName;
    /// <summary>
    /// Ticks to wait before acting. With the post-decrement test below, the checks of 40 down to 0
    /// all fail, so the work runs on the 42nd Update.
    /// </summary>
    private int delayCount = 40;
    public HeroDeadAction(string killName)
    {
        mKillName = killName;
    }

    public void Update()
    {
        if (delayCount-- < 0)
        {
            // Unregistering before the work ensures the death handling runs only once.
            ZALMERIOBaseEngine.RemoveTickObject(this);

            FightManager.CleanAutoATKState();
            FightManager.instance.cleanCurTarget();
            PathGuideManager.instance.CancelPathGuide();
            TaskManager.instance.ActiveTaskID = 0;
            EscortManager.instance.cacheGuildType = 0;
            PlayerManager.instance.CancelMove();

            bool ifShowRelive = true;

            Config.SceneTemplate scene = MapSceneManager.instance.getCurMapInfo();
            if (scene != null)
            {
                // In scene type 10, an open CrossBattleScene panel shows its own death view and
                // the usual revive panel is skipped.
                if (scene.sceneType == 10)
                {
                    CrossBattleScene huangzhou = (CrossBattleScene)UIManager.instance.getPanel("UI/Prefab/Dungeons/CrossBattleScene");
                    if (huangzhou != null)
                    {
                        ifShowRelive = false;
                        huangzhou.UpdateDeathPlane();
                    }
                }
            }
            else
            {
                ifShowRelive = false;
            }

            // No scene, a relivePanel of 0 or an isSingle of 1 stops here, with state already
            // cleared but no revive panel shown.
            if (scene == null || scene.relivePanel == 0)
            {
                return;
            }
            else if (scene.isSingle == 1)
            {
                return;
            }

            if (ifShowRelive && !IsIgnore())
            {
                TaskManager.instance.ActiveTaskID = 0;
                UIManager.instance.ShowUIPanel("UI/Prefab/Revive/ReviveAlert", isCloseOther());
                ReviveView pkReviveView = UIManager.instance.getPanel("UI/Prefab/Revive/ReviveAlert") as ReviveView;
                // The panel is fetched right after being shown so the killer's name can be set on
                // it.
                pkReviveView.setKillName(mKillName);
            }
        }
    }

    private bool isCloseOther()
    {
        int preMapType = MapSceneManager.instance.getCurMapInfo().sceneType;
        // In scene type 13 the revive panel opens without closing other panels.
        if (preMapType == 13)
        {
            return false;
        }
        return true;
    }

    private bool IsIgnore()
    {
        bool result = false;
        Config.SceneTemplate scene = MapSceneManager.instance.getCurMapInfo();
        // In scene type 13, when the PK status has death equal to 0, the revive panel is not
        // shown.
        if (scene != null && scene.sceneType == 13 && DungeonsManager.instance.pkSceneStatus != null)
        {
            if (DungeonsManager.instance.pkSceneStatus.death == 0)
            {
                result = true;
            }
        }
        return result;
    }

}

public class PlayerFightStausConvert : ITickObject
{
    public PlayerFightStausConvert()
    {
    }

    /// <summary>
    /// This object does not remove itself. On each tick, a nonzero f_status below the current
    /// server time in seconds resets the hurt state to none.
    /// </summary>
    public void Update()
    {
        if (PlayerManager.instance.player.f_status != 0 && PlayerManager.instance.player.f_status < TimeManager.instance.CurServerTimeSec())
        {
            PlayerManager.instance.hurtedStatus = ConstValue.PLAYER_HURTED_STATUS_NONE;
        }
    }
}

public class PlayerHurtAction : DelayTickOBJ
{
    private GameObject targetPlayer;
    private HurtList12403 effectData;
    private long targetId;
    private MapAvatarData targetAvatarData;
    private MapAvatarData attackerAvatarData;

    /// <summary>
    /// Server time at construction, read by isTimeOut.
    /// </summary>
    private long _createTime;
    /// <summary>
    /// Shared by all instances. EffectHurt raises it and stops showing numbers once it is above 30,
    /// and nothing in this class lowers it.
    /// </summary>
    public static int curHurtCount = 0;

    public PlayerHurtAction(HurtList12403 data, float delayCount)
        : base(delayCount)
    {
        targetId = data.hurted_id;
        effectData = data;
        targetAvatarData = MapSceneManager.instance.getAvatarData(data.hurted_id, (PlayerData.PlayerType)data.type);
        attackerAvatarData = MapSceneManager.instance.getAvatarData(data.attack_id, (PlayerData.PlayerType)data.attack_type);
        _createTime = TimeManager.instance.CurServerTime();
    }

    public override void DelayUpdate()
    {
        // Unregistering first makes each hurt entry play once, whichever branch follows.
        ZALMERIOBaseEngine.RemoveTickObject(this);
        // The full branch needs both target and attacker data. With no usable attacker, the target
        // is still handled in the else branch, but only if it is dead.
        if (targetAvatarData != null && targetAvatarData.AvatarView != null && targetAvatarData.PlayerVO != null && attackerAvatarData != null && attackerAvatarData.PlayerVO != null)
        {
            // isHurtByPlayer is reset on each hit and set only when a Player hits the local
            // player. The hurt state then goes from none to first, and to other on any later hit.
            PlayerManager.instance.isHurtByPlayer = false;
            if (PlayerManager.instance.isMe(targetAvatarData.PlayerVO) &&
                attackerAvatarData.PlayerVO.type == PlayerData.PlayerType.Player)
            {
                PlayerManager.instance.isHurtByPlayer = true;//do not remove
                if (PlayerManager.instance.hurtedStatus == ConstValue.PLAYER_HURTED_STATUS_NONE)
                {
                    PlayerManager.instance.hurtedStatus = ConstValue.PLAYER_HURTED_STATUS_FIRST;
                }
                else
                {
                    PlayerManager.instance.hurtedStatus = ConstValue.PLAYER_HURTED_STATUS_OTHER;
                }
            }
            targetPlayer = targetAvatarData.AvatarView;
            targetAvatarData.PlayerView.UpdateBlood(true);
            bool isPlaySound = playSound(targetAvatarData.PlayerVO);
            Vector2 deltVec = Vector2.zero;
            if (attackerAvatarData != null && attackerAvatarData.AvatarView != null)
            {
                // Direction is the unit vector from the attacker's grid position to the target's,
                // or zero when the attacker has no view.
                deltVec = (targetAvatarData.PlayerVO.curGridPos - attackerAvatarData.PlayerVO.curGridPos).normalized;
            }
            // Damage numbers are shown only when the local player is the attacker or the one hurt.
            if (effectData.attack_id == PlayerManager.me.id || PlayerManager.me.id == effectData.hurted_id)
            {
                if (attackerAvatarData != null && attackerAvatarData.AvatarView != null)
                {
                    EffectHurt(deltVec);
                }
            }
            if (effectData.attack_id == PlayerManager.me.id && effectData.hurted_type == ConstValue.CRIT_DAMAGE)
            {
                CameraShake.CheckShake(effectData);
            }
            if (PlayerManager.instance.isMe(effectData.hurted_id, (PlayerData.PlayerType)effectData.hurted_type) && attackerAvatarData != null && attackerAvatarData.AvatarView != null && effectData.attack_type == (byte)PlayerData.PlayerType.Player)
            {
                attackerAvatarData.PlayerView.ShowFightMark(true);
            }
            if (targetAvatarData.PlayerView.CanAniHurt())
            {
                targetAvatarData.PlayerView.AniControl.changeActionStatus(PlayerAniConifg.actionStatus.HURT);
            }
            if (targetAvatarData.PlayerVO.isDead())
            {
                if (effectData.attack_id == PlayerManager.me.id && MapChestManager.instance.IsInChestActivity())
                {
                    ZALMERIOBaseEngine.AddTickObject(new ChestFlySoulAction(this.targetAvatarData.AvatarView.transform.position));
                }
                // The death action's sound flag is true only when the local player is the
                // attacker, the skill is not 120901, and no crit sound was just played.
                ZALMERIOBaseEngine.AddTickObject(new AvatarDeadAction(0, targetAvatarData, effectData.attack_id == PlayerManager.me.id || PlayerManager.me.id == targetId, deltVec, CanPlaySound() && !isPlaySound));
            }
        }
        else if (targetAvatarData != null && targetAvatarData.AvatarView != null && targetAvatarData.PlayerVO != null && targetAvatarData.PlayerVO.isDead() )
        {
            if (effectData.attack_id == PlayerManager.me.id && MapChestManager.instance.IsInChestActivity())
            {
                ZALMERIOBaseEngine.AddTickObject(new ChestFlySoulAction(this.targetAvatarData.AvatarView.transform.position));
            }
            bool isPlaySound = playSound(targetAvatarData.PlayerVO);
            ZALMERIOBaseEngine.AddTickObject(new AvatarDeadAction(0, targetAvatarData, effectData.attack_id == PlayerManager.me.id || PlayerManager.me.id == targetId, Vector2.zero, CanPlaySound() && !isPlaySound));
        }
    }

    private bool CanPlaySound() 
    {
        return PlayerManager.instance.isMe(effectData.attack_id, (PlayerData.PlayerType)effectData.attack_type) && effectData.skill_id != 120901;
    }

    private bool playSound(PlayerVO vo)
    {
        // Plays the crit sound for the local hero's career when the local player landed a crit,
        // and reports whether it did.
        if (PlayerManager.instance.isMe(effectData.attack_id, (PlayerData.PlayerType)effectData.attack_type) && effectData.hurted_type == ConstValue.CRIT_DAMAGE)
        {
            playSound(PlayerManager.heroVO.career);
            return true;
        }
        return false;
    }

    private void playSound(int career)
    {
        MusicManager.instance.playerCritMusic(career);
    }

    private void EffectHurt(Vector2 deltVec)
    {
        // Example: the 31st number raises the count to 31, and every call after that returns here.
        if (curHurtCount > 30)
        {
            return;
        }
        curHurtCount++;
        // Offset from the target to the attacker in local space. It is passed on to steer the
        // number's motion.
        Vector3 direction = attackerAvatarData.PlayerView.gameObject.transform.localPosition - targetAvatarData.PlayerView.gameObject.transform.localPosition;
        GameObject topLayer = targetAvatarData.PlayerView.gameObject.transform.parent.gameObject;
        GameObject popObj = Pool.Get(ResConfig.NUMBER_POP_EFFECT, topLayer.transform);

        NumberPopView NumberPop = popObj.GetComponent<NumberPopView>();
        NumberPop.Reset();
        NumberPop.InitWithPlayViewPosition(targetAvatarData.PlayerView.gameObject.transform.localPosition);
        // Hits on the local player or on an Orb show gray numbers, raised 40 units (120 for an
        // Orb) and drawn at quarter scale.
        if (PlayerManager.instance.isMe(effectData.hurted_id, (PlayerData.PlayerType)effectData.type) || effectData.type == (int)PlayerData.PlayerType.Orb)
        {
            NumberPop.SetNumber(effectData.hurt_value.ToString(), NumberPopView.ColorType.gray);

            Vector3 effectPosWight = new Vector3(0, 40, 0);
            if (effectData.type == (int)PlayerData.PlayerType.Orb)
            {
                effectPosWight = new Vector3(0, 120, 0);
            }
            NumberPop.InitWithPlayViewPosition(targetAvatarData.PlayerView.gameObject.transform.localPosition + effectPosWight);
            NumberPop.gameObject.transform.localScale = Vector3.one * 0.25f;
            NumberPop.SetEffectType(NumberPopView.EffectType.myHurt, direction);

        }
        else
        {
            NumberPop.SetNumber(effectData.hurt_value.ToString(), NumberPopView.ColorType.red);
            // For others, crits use 0.1 scale with a different number style and the crit motion,
            // and normal hits use 0.3 scale.
            if (effectData.hurted_type == ConstValue.CRIT_DAMAGE)
            {
                NumberPop.gameObject.transform.localScale = Vector3.one * 0.1f;
                NumberPop.SetType("10", "JS_0");
            }
            else
            {
                NumberPop.gameObject.transform.localScale = Vector3.one * 0.3f;
            }
            if (effectData.hurted_type == ConstValue.CRIT_DAMAGE)
            {
                NumberPop.SetEffectType(NumberPopView.EffectType.critHurt, direction);
            }
            else
            {
                NumberPop.SetEffectType(NumberPopView.EffectType.normalHurt, direction);
            }
        }

        targetAvatarData.PlayerView.playerHiterEffect();
    }

    public bool CanEffectAction(long effectPlayerID, byte effectPlayerType, long skillID)
    {
        // && binds tighter than ||, so this is true when the attacker id, type and skill all
        // match, or whenever the entry has timed out.
        return effectPlayerID == effectData.attack_id && effectData.attack_type == effectPlayerType && skillID == effectData.skill_id || this.isTimeOut();
    }

    public bool isTimeOut()
    {
        // Times out once more than 1000 units of CurServerTime have passed since construction.
        return TimeManager.instance.CurServerTime() - _createTime > 1000;   
    }


}

public class PlayerHurtDelayAction : DelayTickOBJ
{
    private int index = 0;
    public PlayerHurtDelayAction(float delayTime)
        : base(delayTime)
    {
    }

    public override void DelayUpdate()
    {
        // Post-increment: calls 1 to 10 see 0 to 9 and do nothing. From the 11th call on, each one
        // triggers the delayed hurt playback, since this class never unregisters itself.
        if (index++ >= 10)
        {
            FightManager.instance.playDelayHurtAction();
        }
    }
}
