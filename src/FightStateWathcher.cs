/*
 * Once a second, starting one second after Start, ends the player's fighting state when the server
 * clock has moved more than 10000 past the last fight time, and queues a RideStateChange tick
 * object.
 */
using PrireLin.Managers;
using PrireLin;
using UnityEngine;

public class FightStateWathcher : MonoBehaviour
{
    long _lastATKTime;
    public FightStateWathcher()
    {
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        InvokeRepeating("StateChecker", 1, 1);
    }

    /// <summary>
    /// 玩家战斗状态检测工具
    /// </summary>
    void StateChecker()
    {
        _lastATKTime = ManagerTemplate<FightManager>.instance.LastFightTime;
        // MaxValue means no fight is recorded.
        if (_lastATKTime == long.MaxValue)
            return;

        long curTime = ManagerTemplate<TimeManager>.instance.CurServerTime();

        if (curTime - _lastATKTime > 10000)
        {
            ManagerTemplate<FightManager>.instance.IsFightingState = false;
            ZALMERIOBaseEngine.AddTickObject(new RideStateChange());
        }
    }
}
