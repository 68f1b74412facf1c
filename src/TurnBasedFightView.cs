/*
 * Stages a scripted duel between the local player and a target, with the winner chosen by the
 * caller. StartFight resets both sides and moves the views 1000 units above their start. After 0.5
 * s WaitToShow puts them back, and 1 s later WaitToStart splits each side's total damage into a
 * per-career action queue, starts both TurnBasedFightControl instances and schedules FightOver.
 * JumpToOver skips the playback and sets the final HP directly. TurnBaseFightAction is the queue
 * entry that both controllers consume.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;

public class TurnBaseFightAction
{
    /// <summary>
    /// 技能ID
    /// </summary>
    public long skillID;
    /// <summary>
    /// 伤害值
    /// </summary>
    public long hurtValue;

    public long releaseID;

    public long targetID;

    /// <summary>
    /// GetActionList sets this to 3 for every action it builds.
    /// </summary>
    public int waitCount;
}
/// <summary>
/// 回合战斗视图控制器
/// </summary>
public class TurnBasedFightView : MonoBehaviour {
    /// <summary>
    /// 玩家视图
    /// </summary>
    public TurnBasedPlayerView MyPlayerView;
    /// <summary>
    /// 挑战玩家视图
    /// </summary>
    public TurnBasedPlayerView TargetPlayerView;
    /// <summary>
    /// 特效放置处
    /// </summary>
    public GameObject EffectPlace;
    /// <summary>
    /// 回合倒计时特效
    /// </summary>
    public GameObject CountDownEffect;
    /// <summary>
    /// 玩家战斗动作控制类
    /// </summary>
    public TurnBasedFightControl MyFightContrl;
    /// <summary>
    /// 挑战玩家战斗动作控制类
    /// </summary>
    public TurnBasedFightControl TargetFightContrl;
    /// <summary>
    /// 自己位置坐标
    /// </summary>
    UnityEngine.Vector3 OriginalMyPos = Vector3.zero;
    /// <summary>
    /// 目标玩家位置坐标
    /// </summary>
    UnityEngine.Vector3 OriginalTargetPos = Vector3.zero;
    /// <summary>
    /// 默认总的战斗时间
    /// </summary>
    float totalFightTime = 6;
    /// <summary>
    /// 挑战者信息
    /// </summary>
    NetProtocol.PlayerAllInfo CurTargetInfo;
    /// <summary>
    /// 目标玩家是否赢得战斗
    /// </summary>
    bool IsTargetWin;
    /// <summary>
    /// 胜利玩家扣除的血量
    /// </summary>
    int WinnerHurtHPValue;
    /// <summary>
    /// 自己的名称信息
    /// </summary>
    public UILabel myName;
    /// <summary>
    /// 挑战者名称信息
    /// </summary>
    public UILabel targetName;
    // Use this for initialization
	void Start () {
        // Captured before any Reset moves the views; a captured position of zero is treated later
        // as not captured.
        OriginalMyPos = MyPlayerView.transform.localPosition;
        OriginalTargetPos = TargetPlayerView.transform.localPosition;
	}
    /// <summary>
    /// 战斗结束
    /// </summary>
    void JumpToOver(GameObject go)
    {
        // If the show step is still pending it runs now, so the views are back in place before the
        // result is shown.
        if (IsInvoking("WaitToShow"))
        {
            CancelInvoke("WaitToShow");
            WaitToShow();
        }
        CancelInvoke("WaitToStart");
        CancelInvoke("FightOver");
        ResetFight();
        // The loser drops to 0 HP, and the winner keeps its maximum minus WinnerHurtHPValue, which
        // WaitToStart sets.
        if (IsTargetWin)
        {
            TargetPlayerView.SetHP(CurTargetInfo.hp_lim - WinnerHurtHPValue);
            MyPlayerView.SetHP(0);
        }
        else
        {
            MyPlayerView.SetHP(PlayerManager.me.hp_lim - WinnerHurtHPValue);
            TargetPlayerView.SetHP(0);
        }
        Invoke("FightOver", 0.5f);
    }
    /// <summary>
    /// 重置战斗控制器
    /// </summary>
    void ResetFight()
    {
        MyFightContrl.Reset();
        TargetFightContrl.Reset();
    }
    /// <summary>
    /// 开启一个角色战斗
    /// </summary>
    public void StartFight(Config.ExpTemplate monsterData, bool targetWin)
    {
        Reset();
        NetProtocol.PlayerAllInfo monster = new NetProtocol.PlayerAllInfo();
        // A template monster becomes a PlayerAllInfo at level 100 with the monster career, and its
        // resource ID is passed on for the target view.
        monster.nick_name = monsterData.mon;
        monster.lv = 100;
        monster.hp_lim = monsterData.hp;
        monster.hp = monsterData.hp;
        monster.power = monsterData.power;
        monster.career = ConfigGroup.CAREER_MONSTER;
        StartFight(monster, targetWin, true, monsterData.resource);
    }

    /// <summary>
    /// 开启一个角色战斗
    /// </summary>
    public void StartFight(NetProtocol.PlayerAllInfo targetInfo, bool targetWin, bool isMonster = false, string monsterResID = "")
    {
        Reset();
        myName.text = PlayerManager.me.nick_name + " Lv" + PlayerManager.me.lv;
        targetName.text = targetInfo.nick_name + " Lv" + targetInfo.lv;
        IsTargetWin = targetWin;
        CurTargetInfo = targetInfo;
        MyPlayerView.Reset();
        TargetPlayerView.Reset();
        MyPlayerView.Init(PlayerManager.me, false, string.Empty);
        TargetPlayerView.Init(targetInfo, isMonster, monsterResID);

        MyPlayerView.gameObject.SetActive(true);
        TargetPlayerView.gameObject.SetActive(true);

        // Invoke finds methods by name, so renaming WaitToShow, WaitToStart or FightOver also
        // means changing the strings here and in JumpToOver.
        Invoke("WaitToShow", 0.5f);       
    }

    void WaitToShow()
    {
        if (OriginalMyPos != UnityEngine.Vector3.zero)
        {
            MyPlayerView.transform.localPosition = OriginalMyPos;
        }
        if (OriginalTargetPos != UnityEngine.Vector3.zero)
        {
            TargetPlayerView.transform.localPosition = OriginalTargetPos;
        }
        Invoke("WaitToStart", 1);
    }

    void WaitToStart()
    {
        int myHurtValue = 0;
        int targetHurtValue = 0;
        // The loser loses its whole maximum HP. The winner loses 90% of that amount scaled by the
        // power ratio, capped at its own maximum. Example: my hp_lim is 1000, the powers are 500
        // and 1000, and the target wins, so min(target hp_lim, 1000 × 0.5) × 0.9 = 450.
        int winnerPower = Mathf.Max(PlayerManager.me.power, CurTargetInfo.power);
        int loserPower = Mathf.Min(PlayerManager.me.power, CurTargetInfo.power);
        if (IsTargetWin)
        {
            myHurtValue = PlayerManager.me.hp_lim;
            targetHurtValue = (int)(Mathf.Min(CurTargetInfo.hp_lim, myHurtValue * (loserPower / (float)winnerPower)) * 0.9f);
            WinnerHurtHPValue = targetHurtValue;
        }
        else
        {
            targetHurtValue = CurTargetInfo.hp_lim;
            myHurtValue = (int)(Mathf.Min(PlayerManager.me.hp_lim, targetHurtValue * (loserPower / (float)winnerPower)) * 0.9f);
            WinnerHurtHPValue = myHurtValue;
        }
        float fightTotalTime = GetFightTotalTime();
        int myActionCount = GetActionCount(PlayerManager.me.career, CurTargetInfo.career, fightTotalTime);
        int targetActionCount = GetActionCount(CurTargetInfo.career, PlayerManager.me.career, fightTotalTime);
        int myHurtCount = GetHurtCount(PlayerManager.me.career, myActionCount);
        int targetHurtCount = GetHurtCount(CurTargetInfo.career, targetActionCount);
        // targetHurtValue / myHurtCount is integer division done before the float multiply, so the
        // share is rounded down, with a minimum of 1; 450 over 8 hits gives 56.
        int myPerActionHurtValue = Mathf.Max(1, Mathf.CeilToInt(targetHurtValue / myHurtCount * 1.0f));
        int targetPerActionHurtValue = Mathf.Max(1, Mathf.CeilToInt(myHurtValue / targetHurtCount * 1.0f));

        // Each controller gets the fight time minus its walk time as its action budget.
        float myActionTime = fightTotalTime - GetWalkTime(PlayerManager.me.career, CurTargetInfo.career, fightTotalTime);
        float targetActionTime = fightTotalTime - GetWalkTime(CurTargetInfo.career, CurTargetInfo.career, fightTotalTime);

        MyFightContrl.StartFightAction(GetActionList(PlayerManager.me.career, myActionCount, myPerActionHurtValue, targetHurtValue), CurTargetInfo.career, myActionTime);
        TargetFightContrl.StartFightAction(GetActionList(CurTargetInfo.career, targetActionCount, targetPerActionHurtValue, myHurtValue), PlayerManager.me.career, targetActionTime);

        // FightOver runs 1.5 s after the planned end of the fight.
        Invoke("FightOver", fightTotalTime + 1.5f);
    }

    /// <summary>
    /// 获取指定动作队列
    /// </summary>
    List<TurnBaseFightAction> GetActionList(int releaseCareer, int actionCount, int perActionHurtValue, int totalValue)
    {
        List<TurnBaseFightAction> list = new List<TurnBaseFightAction>();
        long hurtTotalCount = 0;
        TurnBaseFightAction action = null;
        for (int i = 0; i < actionCount; i++)
        {
            action = new TurnBaseFightAction();
            action.skillID = GetCareerAutoSkill(releaseCareer, i);
            // The last action takes whatever is left, so the queue adds up to exactly totalValue;
            // a total of 450 over 8 actions of 56 leaves 58 for the last one.
            if (i >= actionCount - 1)
            {
                action.hurtValue = totalValue - hurtTotalCount;
            }
            else
            {
                action.hurtValue = GetHurtValue(action.skillID, perActionHurtValue);                
            }
            action.waitCount = 3;
            list.Add(action);
            hurtTotalCount += action.hurtValue;
        }
        // After the loop the total already matches, so this adds zero. With actionCount 0, action is
        // null and this line throws.
        action.hurtValue += totalValue - hurtTotalCount;
        return list;
    }

    /// <summary>
    /// Every branch returns perValue, so each action except the last deals the same share.
    /// </summary>
    long GetHurtValue(long skillID, int perValue)
    {
        long value = 0;
        if (skillID == 10001 || skillID == 20001 || skillID == 30001)
        {
            value = perValue;
        }
        else if(skillID == 10002 || skillID == 20002 || skillID == 30002)
        {
            value = perValue;
        }
        else
        {
            value = perValue;
        }
        return value;
    }
    /// <summary>
    /// 伤害次数
    /// </summary>
    int GetHurtCount(int releaseCareer, int actionCount)
    {
        // Every branch returns actionCount, so the hit count always equals the action count.
        int count = actionCount;
        if (releaseCareer == ConfigGroup.CAREER_WARRIOR)
        {
            count = actionCount;
        }
        else if (releaseCareer == ConfigGroup.CAREER_TAOIST)
        {
            count = actionCount;
        }
        else if (releaseCareer == ConfigGroup.CAREER_MAGE)
        {
            count = actionCount;
        }
        else if (releaseCareer == ConfigGroup.CAREER_MONSTER)
        {
            count = actionCount;
        }
        return count;
    }

    /// <summary>
    /// Only warriors walk: 2 s to reach a non-warrior, 1 s to meet another warrior in the middle;
    /// other careers get 0. currentFightTime does not change the result.
    /// </summary>
    float GetWalkTime(int releaseCareer, int targetCareer, float currentFightTime)
    {
        float t = 0;
        if (releaseCareer == ConfigGroup.CAREER_WARRIOR)
        {
            if (targetCareer != ConfigGroup.CAREER_WARRIOR)
            {
                t = 2;
            }
            else
            {
                t = 1;
            }
        }
        return t;
    }

    int GetActionCount(int releaseCareer, int targetCareer, float currentFightTime)
    {
        int actionCount = 0;
        float perActionTime = 0;
        float walkTime = GetWalkTime(releaseCareer, targetCareer, currentFightTime);
        if (releaseCareer == ConfigGroup.CAREER_WARRIOR)
        {
            perActionTime = 0.5f;
        }
        else if (releaseCareer == ConfigGroup.CAREER_MAGE)
        {
            perActionTime = 0.7f;
        }
        else if (releaseCareer == ConfigGroup.CAREER_MONSTER)
        {
            perActionTime = 0.7f;
        }
        else if (releaseCareer == ConfigGroup.CAREER_TAOIST)
        {
            perActionTime = 0.7f;
        }
        // The number of whole actions that fit after walking, truncated. Example with 6 s: a
        // warrior facing a mage gets (6 - 2) / 0.5 = 8, and a mage gets 6 / 0.7 = 8.57, which
        // truncates to 8.
        actionCount = (int)((currentFightTime - walkTime) * 1.0f / perActionTime * 1.0f);
        return actionCount;
    }

    /// <summary>
    /// 获取战斗所需的总的时间
    /// </summary>
    float GetFightTotalTime()
    {
        float totalTime = totalFightTime;//默认值
        long myPower = PlayerManager.me.power;
        long targetPower = CurTargetInfo.power;
        long max = myPower <= targetPower ? targetPower : myPower;
        long min = myPower <= targetPower ? myPower : targetPower;
        // A power ratio of 2 or more shortens the fight from 6 s to 5 s; 3000 against 1000, for
        // example, gives 3 and so 5 s.
        float v = max / (min * 1.0f);
        if (v >= 2)
        {
            totalTime = 5;
        }
        JZLog.Log("fight time = " + totalTime, string.Empty);
        return totalTime;
    }

    int GetCareerAutoSkill(int career, int index)
    {
        // Skills cycle through 1, 2 and 3 by index and are offset by career: warrior 10000, mage
        // 20000, taoist 30000, and any other career 0. Example: a warrior at index 4 gets 10002.
        int skillID = (index % 3) + 1;
        int hundred = 0;
        switch (career)
        {
            case ConfigGroup.CAREER_WARRIOR:
                {
                    hundred = 10000;
                    break;
                }
            case ConfigGroup.CAREER_TAOIST:
                {
                    hundred = 30000;
                    break;
                }
            case ConfigGroup.CAREER_MAGE:
                {
                    hundred = 20000;
                    break;
                }
        }
        return hundred + skillID;
    }
	/// <summary>
    /// 重置控制器
    /// </summary>
    public void Reset()
    {
        // The views are moved 1000 units up rather than deactivated, which keeps them out of sight
        // until WaitToShow puts them back.
        if (OriginalMyPos != UnityEngine.Vector3.zero)
        {
            MyPlayerView.transform.localPosition = OriginalMyPos + UnityEngine.Vector3.up * 1000;
        }
        if (OriginalTargetPos != UnityEngine.Vector3.zero)
        {
            TargetPlayerView.transform.localPosition = OriginalTargetPos + UnityEngine.Vector3.up * 1000;
        }
        MyFightContrl.Reset();
        TargetFightContrl.Reset();
        MyPlayerView.Reset();
        TargetPlayerView.Reset();
    }
}
