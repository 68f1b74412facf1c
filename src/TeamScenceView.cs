/*
 * Updates the team dungeon's info rows from DungeonsManager.nDungeonTeamStateResp and the server
 * clock. Row 0 counts down to whichever of the end time and wave time comes first, and row 1
 * counts down to the next wave or is cleared. Rows 2 and 3 show the monster and wave info.
 */
using PrireLin.Managers;

public class TeamScenceView : DungeonSceneBase
{
    private string mTimeTitle01 = "倒计时间 : ";
    private string mTimeTitle02 = "下波时间 : ";

    protected override void UpdateData()
    {
        if (GetScrollInfoView() == null)
        {
            return;
        }

        if (ManagerTemplate<DungeonsManager>.instance.nDungeonTeamStateResp != null)
        {
            var end_time = ManagerTemplate<DungeonsManager>.instance.nDungeonTeamStateResp.end_time;
            var wave_time = ManagerTemplate<DungeonsManager>.instance.nDungeonTeamStateResp.wave_time;

            var chaTime = 0L;

            long targetTime = 0L;

            // Uses the earlier of the positive times. For example, end 1200 and wave 900 give 900.
            // If neither is positive, the target stays 0 and the countdown goes negative.
            if (end_time > 0 && wave_time > 0)
            {
                targetTime = (end_time < wave_time) ? end_time : wave_time;
            }
            else if (end_time > 0)
            {
                targetTime = end_time;
            }
            else if (wave_time > 0)
            {
                targetTime = wave_time;
            }

            // Seconds left are the target minus the current server time in seconds, cast to int
            // for display.
            chaTime = (targetTime - ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
            GetScrollInfoView().UpdateTime(0, (int)chaTime, mTimeTitle01);

            chaTime = ManagerTemplate<DungeonsManager>.instance.nDungeonTeamStateResp.next_wave_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();

            // Row 1 is cleared once the next wave time has passed.
            if (chaTime > 0)
            {
                GetScrollInfoView().UpdateTime(1, (int)chaTime, mTimeTitle02);
            }
            else
            {
                GetScrollInfoView().SetDecExtern(1, null);
            }
        }

        // Rows 2 and 3 are refreshed even when no team state response exists yet.
        GetScrollInfoView().UpdateMonster(2, 0);
        GetScrollInfoView().UpdateWave(3, DungeonScenePlane.SceneType.TeamBoss);
    }
}
