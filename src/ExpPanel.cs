using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The experience-spot (practice) view: a card per spot (PeopleItem). An empty spot is occupied
/// (PracticeFightLocReq), a held one is raided (PracticeRobLocReq) unless it has been raided 5
/// times or is in its 30-minute protection; the player's own card shows the player's details.
/// </summary>
public class ExpPanel : UIViewBase
{
    public const int MAX_ROB_TIMES = 5;
    public const int PROTECT_SECONDS = 1800;

    /// <summary>Shown with the player's own spot details.</summary>
    public GameObject nMyDecPlane;

    public void ClickLookMyDec()
    {
        GetPracticePlayerDetailReqFor(PlayerManager.me.id);
        if (nMyDecPlane != null)
        {
            nMyDecPlane.SetActive(true);
        }
    }

    public void ClickPeople(PeopleItem item)
    {
        if (item == null || item.nExpTemplate == null)
        {
            return;
        }
        if (item.mPP == null)
        {
            Facade.Instance.SendNotification(DungeonsCommand.NAME, item.nExpTemplate.id, DungeonsNotes.DUNGEONS_ZHANLIN);
            return;
        }
        if (item.mPP.rob_times >= MAX_ROB_TIMES || TimeManager.instance.CurServerTimeSec() - item.mPP.last_time <= PROTECT_SECONDS)
        {
            GetPracticePlayerDetailReqFor(item.mPP.player_id);
            return;
        }
        Facade.Instance.SendNotification(DungeonsCommand.NAME, item.nExpTemplate.id, DungeonsNotes.DUNGEONS_LUEDUO);
    }

    private void GetPracticePlayerDetailReqFor(long playerId)
    {
        NetProtocol.GetPracticePlayerDetailReq req = new NetProtocol.GetPracticePlayerDetailReq();
        req.player_ids = new long[] { playerId };
        Facade.Instance.SendNotification(DungeonsCommand.NAME, req, DungeonsNotes.DUNGEONS_DETAIL);
    }

    /// <summary>How long a spot has been held, as h:mm:ss.</summary>
    public string _getTimeStr(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }
}
