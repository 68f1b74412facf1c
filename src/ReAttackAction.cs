/*
 * Tick action that waits until the local player can attack again, then hands control to an attack
 * command. Each Update it removes itself when reattack is disabled or the player is dead. It keeps
 * waiting while the player is attacking, is in the public cooldown, or the arena forbids
 * attacking. Once every check passes, it removes itself and sends one follow-up, chosen by whether
 * a valid target is selected and which mode flags are set.
 */
using PrireLin.Interfaces;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PrireLin;
using UnityEngine;

/// <summary>
/// 自动攻击
/// 具备连续攻击状态下
/// 条件1 不在战斗状态
/// 条件2 不在公共cd
/// 条件3 周围有可攻击目标
/// 满足以上条件后跳出自动攻击状态，交由战斗处理类处理
/// </summary>
public class ReAttackAction : ITickObject
{
    private int index = 0;

    public ReAttackAction()
    {
    }

    public void Update()
    {
        if (!ManagerTemplate<FightManager>.instance.IsEnableReattack())
        {
            ZALMERIOBaseEngine.RemoveTickObject(this);
            return;
        }

        if (ManagerTemplate<PlayerManager>.instance.isDeaded())
        {
            ZALMERIOBaseEngine.RemoveTickObject(this);
            return;
        }

        if (ManagerTemplate<PlayerManager>.instance.isAttaking())
        {
            return;
        }
        if (ManagerTemplate<FightManager>.instance.IsInPublicCD())
        {
            return;
        }

        if (!ManagerTemplate<ArenaManager>.instance.CanAttack())
        {
            return;
        }

        // Removed before the follow-up is sent, so each instance issues at most one follow-up;
        // reattacking again needs a new instance on the tick list.
        ZALMERIOBaseEngine.RemoveTickObject(this);

        // With no target, or an invalid one, the priority is auto attack, then task attack or task
        // guidance, then fight back; otherwise the code only checks for a task reward.
        if (FightManager.instance.selectedTarget == null || TargetSeeker.IsInValidPlayerVO(FightManager.instance.selectedTargetVO))
        {
            if (FightManager.ENABLE_AUTO_ATK)
            {
                PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME, TownCommand.AUTO_ATTACK, "USE_SKILL_BY_REATK");
            }
            else if (TaskManager.instance.IsInTask())
            {
                if (TaskManager.instance.IsTaskAutoAttck())
                {

                    PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME, TownCommand.TASK_ATTACK, "USE_SKILL_BY_REATK");
                }
                else
                {
                    // When the task does not auto-attack, the player is guided to the active
                    // task's target instead of attacking.
                    NetProtocol.TaskInfo taskInfo = TaskManager.instance.getTaskInfo(TaskManager.instance.ActiveTaskID);
                    TaskManager.instance.GuideToTaskTarget(TaskManager.instance.ActiveTaskID);
                }
            }
            else if (FightManager.EnableFightBack)
            {
                PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME, TownCommand.DO_PASSIVITY_ATTACK, "USE_SKILL_BY_REATK");
            }
            else 
            {
                TaskManager.instance.CheckToRewardTask();
            }
        }
        else
        {
            // With a valid target the priority is auto attack, task auto-attack, then fight back,
            // and AUTO_ATTACK is the fallback, so this branch always sends a notification.
            if (FightManager.ENABLE_AUTO_ATK)
            {
                PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME, TownCommand.AUTO_ATTACK, "USE_SKILL_BY_REATK");
            }
            else if (TaskManager.instance.IsTaskAutoAttck())
            {

                PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME, TownCommand.TASK_ATTACK, "USE_SKILL_BY_REATK");
            }
            else if (FightManager.EnableFightBack)
            {
                PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME, TownCommand.DO_PASSIVITY_ATTACK, "USE_SKILL_BY_REATK");
            }
            else
            {
               PureMVC.Patterns.Facade.Instance.SendNotification(TownCommand.NAME, TownCommand.AUTO_ATTACK, "USE_SKILL_BY_REATK");
            }
        }
    }
}
