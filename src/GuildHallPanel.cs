/*
 * Drives the guild hall tab panel. It refreshes the nuggets or guild dungeon sub-panel when a tab
 * is selected, and it shows or hides two highlight markers based on guild and dungeon state. It
 * also sends the dungeon enter request. Start registers a handler for toggle group 200, OnEnable
 * refreshes the markers each time the panel is shown, and FunexTog lets a caller pick a tab by a
 * string code. The two static formatters stand apart from the rest and turn a count of seconds
 * into display text.
 */
using UnityEngine;
using NetProtocol;


public class GuildHallPanel : MonoBehaviour
{
    public GameObject nShine;
    public GameObject nShine1;
    public GameObject DonateTog;
    public GameObject DungeonTog;
    public GameObject NuggestTog;

    /// <summary>
    /// Tab keys carried by each NuggetsSelectBt as keyId; the Start handler switches on them to
    /// pick which sub-panel to refresh.
    /// </summary>
    public enum GuildPanelType
    {
        DONATE,
        DUNGEON,
        NUGGETS
    }

    void Start()
    {
        // Runs whenever the checked button in toggle group 200 changes. A null checked object
        // means nothing is selected and is ignored. The DONATE tab falls to the default case and
        // gets no refresh here.
        ToggleBase.Register<NuggetsSelectBt>(200, e =>
        {
            if (e.currentCheckedObject == null)
            {
                return;
            }
            NuggetsSelectBt obj = e.currentCheckedObject;
            switch (obj.keyId)
            {
                case GuildPanelType.NUGGETS:
                    obj.panel.GetComponent<NuggetsPanel>().OnUpdatePanel(null);
                    break;
                case GuildPanelType.DUNGEON:
                    obj.panel.GetComponent<GuildDungeonPanel>().init(ManagerTemplate<GuildManager>.instance.guildInfo.level);
                    break;
                default:

                    break;
            }
        }
        );
    }

    
    void OnEnable()
    {
        mShineHall();
    }

    /// <summary>
    /// nShine is lit only when IsOpenBossHome(9) is true and the guild dungeon state record is
    /// either null or has a state other than 2. These are the same two conditions EnterDungeon
    /// checks before sending. nShine1 follows IsRedPoint and stays off while mDGSSR is null.
    /// </summary>
    public void mShineHall()
    {
        if (ManagerTemplate<DungeonsManager>.instance.IsOpenBossHome(9))
        {
            if (ManagerTemplate<GuildManager>.instance.mGDSR != null && ManagerTemplate<GuildManager>.instance.mGDSR.state == 2)
            {
                nShine.SetActive(false);
            }
            else
            {
                nShine.SetActive(true);
            }
        }
        else
        {
            nShine.SetActive(false);
        }
       
        if (ManagerTemplate<GuildManager>.instance.mDGSSR != null)
        {
            nShine1.SetActive(ManagerTemplate<GuildManager>.instance.IsRedPoint());
        }
        else {
            nShine1.SetActive(false);
        }
    }

    /// <summary>
    /// Shows minutes and seconds only: hours are computed but not shown, and minutes wrap at 60. So
    /// 3725 gives 02 and 05, each wrapped in NGUI green color tags, or "02:05" when needColor is
    /// false. Negative input returns a fixed zero text.
    /// </summary>
    public static string GetTimeStrEx(long timeTemp, bool needColor = true)
    {
        if (timeTemp < 0)
        {
            return "00分00秒";
        }
        long ss = timeTemp % 60;
        long mm = (timeTemp / 60) % 60;
        long hh = timeTemp / 3600;

        string ssStr = string.Empty;
        string mmStr = string.Empty;
        string hhStr = string.Empty;

        if (ss < 10)
        {
            ssStr = "0";
        }
        ssStr = ssStr + ss;

        if (mm < 10)
        {
            mmStr = "0";
        }
        mmStr = mmStr + mm;

        if (hh < 10)
        {
            hhStr = "0";
        }
        hhStr = hhStr + hh;
        string temp = "[00ff00]" + mmStr + "[-]分[00ff00]" + ssStr + "[-]秒";
        if (!needColor)
        {
            temp = mmStr + ":" + ssStr;
        }
        return temp;
    }

    /// <summary>
    /// Zero-pads hours, minutes and seconds. For 3725: ss is 5, mm is 62 % 60 = 2 and hh is 1,
    /// giving "01:02:05", or "02:05" when IsTwo is true. Hours do not wrap at 24, so 90000 gives
    /// "25:00:00".
    /// </summary>
    public static string GetTimeStr(long timeTemp, bool IsTwo = false)
    {
        if (timeTemp < 0)
        {
            return "00:00:00";
        }
        long ss = timeTemp % 60;
        long mm = (timeTemp / 60) % 60;
        long hh = timeTemp / 3600;

        string ssStr = string.Empty;
        string mmStr = string.Empty;
        string hhStr = string.Empty;

        if (ss < 10)
        {
            ssStr = "0";
        }
        ssStr = ssStr + ss;

        if (mm < 10)
        {
            mmStr = "0";
        }
        mmStr = mmStr + mm;

        if (hh < 10)
        {
            hhStr = "0";
        }
        hhStr = hhStr + hh;
        string temp = hhStr + ":" + mmStr + ":" + ssStr;
        if (IsTwo) {
            temp = mmStr + ":" + ssStr;
        }
        return temp;
    }
    /// <summary>
    /// Shows a tip instead of sending when either of the mShineHall conditions blocks entry;
    /// otherwise sends an empty GuildDungeonEnterReq.
    /// </summary>
    public void EnterDungeon()
    {
        if (!ManagerTemplate<DungeonsManager>.instance.IsOpenBossHome(9))
        {
            TipsManager.ShowTip("开启时间未到");
            return;
        }
        if (ManagerTemplate<GuildManager>.instance.mGDSR != null && ManagerTemplate<GuildManager>.instance.mGDSR.state == 2)
        {
            TipsManager.ShowTip(3809);
            return;
        }
        NetProtocol.GuildDungeonEnterReq r = new NetProtocol.GuildDungeonEnterReq();
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_DUNGEON_ENTER_REQ, r);
    }

    /// <summary>
    /// Selects a tab by code ("1" donate, "2" dungeon, "3" nuggets) by triggering that tab's
    /// NuggetsSelectBt; any other code does nothing.
    /// </summary>
    public void FunexTog(string ex)
    {
        switch (ex)
        {
            case "1":
                DonateTog.GetComponent<NuggetsSelectBt>().Trigger();
                break;
            case "2":
                DungeonTog.GetComponent<NuggetsSelectBt>().Trigger();
                break;
            case "3":
                NuggestTog.GetComponent<NuggetsSelectBt>().Trigger();
                break;

        }
    }
}
