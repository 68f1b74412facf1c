/*
 * Starts auto-attack or main-quest guidance after the hero has stood idle for a while, run by an
 * ITickObject. Nothing happens for the first 151 ticks. After that, every tick checks whether the
 * map has changed, which resets state, and otherwise calls toAutoAttack unless isLvMax is set.
 * toAutoAttack first asks the scene whether auto-attack is allowed. It then requires the idle
 * conditions in checkToAutoAttack to hold for the map's toAutoAttackWaitTime, and dispatches on
 * the map's autoAttackType. When the scene refuses and the player's level is above toAutoAttackLv,
 * isLvMax stops further checks until the next map change.
 */
using UnityEngine;


//玩家停止移动之后的一段时间，自动触发自动攻击

public class StaticToAutoAttackAction: PrireLin.Interfaces.ITickObject
{
    /// <summary>
    /// Tick counter for the warm-up delay; once it passes 150, it keeps counting and the check runs
    /// every tick.
    /// </summary>
    private int index;
    private long startStaticTime;//开始静止不动的时间
    private long lastMapId;
    private bool isLvMax;//玩家等级是否到最大，是则不进行自动释放技能
    public StaticToAutoAttackAction()
    {
    }


    public void Update()
    {
        if(index++ >= 150)
        {
            // While a scene is loading, the idle timer is cleared so loading time never counts as
            // standing still.
            if(ManagerTemplate<MapSceneManager>.instance.isLoadingScene)
            {
                startStaticTime = 0;
                return;
            }

            // A lastMapId of 0 counts as "not initialised yet", so the first pass always takes the
            // reset branch.
            if (lastMapId == MapSceneManager.curMapID && lastMapId != 0)
            {
                if (!isLvMax) toAutoAttack();
            }
            else//刚进入地图需初始化的内容
            {
                lastMapId = MapSceneManager.curMapID;
                isLvMax = false;
                startStaticTime = 0;
                toAutoAttack();
            }
        }    
    }

    /// <summary>
    /// Needs two timers to pass: no input for at least time seconds since LastOperatorTime, and
    /// idle conditions held continuously for time seconds, tracked by startStaticTime (0 means
    /// unset). With time 5, first met at second 100, it returns true at 105 and resets; any failed
    /// condition sets the timer back to 0.
    /// </summary>
    private bool checkToAutoAttack(int time)
    {
        long now = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        bool result = false;
        if (ManagerTemplate<PlayerManager>.instance.HeroAniContrl != null
            && ManagerTemplate<PlayerManager>.instance.HeroAniContrl.actionStatus == PlayerAniConifg.actionStatus.IDEL
            && PlayerManager.heroVO != null
            && !PlayerManager.heroVO.isDead()
            && now - ManagerTemplate<PlayerInputManager>.instance.LastOperatorTime >= time && !ManagerTemplate<PlayerManager>.instance.isAutoCollect && !FightManager.ENABLE_AUTO_ATK && !ManagerTemplate<UIManager>.instance.isHasPanelEx())
        {
            long curTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            startStaticTime = startStaticTime == 0 ? curTime : startStaticTime;
            if (curTime - startStaticTime >= time)
            {
                result = true;
                startStaticTime = 0;
            }
        }
        else
        {
            startStaticTime = 0;
            result = false;
        }

        return result;
    }

    private void toAutoAttack()
    {
        Config.SceneTemplate cell = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
        // The level check runs only when the scene refuses auto-attack; it then sets isLvMax for
        // the rest of this map.
        if(ManagerTemplate<MapSceneManager>.instance.checkToAutoAttack())
        {
            if(checkToAutoAttack(cell.toAutoAttackWaitTime))
            {
                switch(cell.autoAttackType)
                {
                    case (int)Define.AutoAttackType.auto:
                        autoAttack();
                        break;
                    case (int)Define.AutoAttackType.mainLine:
                        mainLine();
                        break;
                    case (int)Define.AutoAttackType.both:
                        // "both" tries main-quest guidance first and falls back to auto-attack
                        // only when there is no main task to guide to.
                        if (!mainLine()) autoAttack();
                        break;
                    default:
                        break;
                }
            }
        }
        else if(PlayerManager.me!=null && PlayerManager.me.lv>cell.toAutoAttackLv)
        {
            isLvMax = true;
        }
    }

    private bool mainLine()
    {
        bool result = false;
        NetProtocol.TaskInfo task = ManagerTemplate<TaskManager>.instance.FindMainTask();
        // Guides only to a main task whose status is not ACCEPT.
        if (task != null && task.status != (int)Define.TASK_STAUTS.ACCEPT)
        {
            ManagerTemplate<TaskManager>.instance.GuideToTask(task, false);
            result = true;
        }

        return result;
    }

    private bool autoAttack()
    {
        // Clears any active auto-attack state before setting it again, so the state starts fresh.
        if (FightManager.ENABLE_AUTO_ATK)
        {
            FightManager.CleanAutoATKState();
        }

        FightManager.SetAutoATKState();

        return true;
    }
}
