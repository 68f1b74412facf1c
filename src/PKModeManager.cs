/*
 * Holds the player's PK mode list, current mode and mode-change cooldown, all filled from server
 * responses. After the hero info event, it requests the list. A result 1 reply builds the list
 * from scratch. A result 2 reply only updates the states of modes already listed, and it is
 * ignored until a full list has arrived. A change reply sets the current mode and moves the
 * two-stage fight-mode guide hint along. In list replies, the entry with state 0 is taken as the
 * current mode.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
public class PKModeManager : ManagerTemplate<PKModeManager>
{
    /// <summary>
    /// Number of the active mode, taken from the state-0 entry of a list reply or from new_mode of
    /// a change reply. It is compared with PKMode values.
    /// </summary>
    public byte CurrentMode;

    /// <summary>
    /// Set once a full list has been received; partial updates that arrive before that are dropped.
    /// </summary>
    private bool isReceivePKModeList;

    public List<PlayerModes> pkmodeList = new List<PlayerModes>();

    private long _canChangeModeTime;

    protected override void OnInit()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", new EventListener(this.ReqPKModeList), false, false);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_MODE_LIST_RESP, new EventListener(this._OnGetPKModeList));
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CHANGE_MODE_RESP, new EventListener(this._OnPKModeChange));
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CHANGE_MODE_CD_RESP, new EventListener(this._OnChangeModeCD));
    }

    protected override void OnDispose()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", new EventListener(this.ReqPKModeList));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_MODE_LIST_RESP, new EventListener(this._OnGetPKModeList));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_CHANGE_MODE_RESP, new EventListener(this._OnPKModeChange));
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_CHANGE_MODE_CD_RESP, new EventListener(this._OnChangeModeCD));
    }

    private void ReqPKModeList(params object[] args)
    {
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_MODE_LIST_REQ, null);
    }

    private void _OnGetPKModeList(params object[] args)
    {
        // args[0] must be 0 before the payload in args[1] is read.
        if ((int)args[0] == 0)
        {
            PlayerModeListResp resp = args[1] as PlayerModeListResp;
            if (resp.result == 1)
            {
                this.isReceivePKModeList = true;
                // A new list replaces the old one. If several entries have state 0, the last one
                // becomes CurrentMode.
                this.pkmodeList = new List<PlayerModes>();
                foreach (PlayerModes pm in resp.modes)
                {
                    this.pkmodeList.Add(pm);
                    if (pm.state == 0)
                    {
                        this.CurrentMode = pm.no;
                    }
                }
            }
            else if (resp.result == 2 && this.isReceivePKModeList)
            {
                foreach (PlayerModes pm in resp.modes)
                {
                    if (pm.state == 0)
                    {
                        this.CurrentMode = pm.no;
                    }
                    // Modes not in the stored list are skipped, although a state-0 one still sets
                    // CurrentMode.
                    PlayerModes mode = this.GetPKModebyNO(pm.no);
                    if (mode != null)
                    {
                        mode.state = pm.state;
                    }
                }
                // The icon refresh notification is sent only for partial updates.
                Facade.Instance.SendNotification("PKMODE_REFLESH_ICON");
            }
        }
    }

    private void _OnPKModeChange(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        PlayerChangeModeResp resp = args[1] as PlayerChangeModeResp;
        this.CurrentMode = resp.new_mode;
        // Stage one of the hint: the stored id is cleared and the hint shown. After a delay of 15,
        // the id moves to stage two and the hint is shown again.
        if (SettingManager.instance.uisettingData.ChangeToFightModeShowingId == TipsManager.GuideChangeFightModeTipsIdOne)
        {
            SettingManager.instance.uisettingData.ChangeToFightModeShowingId = 0;
            EventManager.instance.DispatchEvent(SettingManager.instance, "GUIDE_HINT_EVENT", new object[]
            {
                TownUI.GuideType.ChangeToFightMode
            });
            DelayCallManager.Instance().AddDelay(new DelayCallManager.MsgCallback((object arg) =>
            {
                SettingManager.instance.uisettingData.ChangeToFightModeShowingId = TipsManager.GuideChangeFightModeTipsIdTwo;
                EventManager.instance.DispatchEvent(SettingManager.instance, "GUIDE_HINT_EVENT", new object[]
                {
                    TownUI.GuideType.ChangeToFightMode
                });
            }), null, 15, true, false, true);
        }
        else if (this.CurrentMode == (int)PKMode.PEACE && SettingManager.instance.uisettingData.ChangeToFightModeShowingId == TipsManager.GuideChangeFightModeTipsIdTwo)
        {
            SettingManager.instance.uisettingData.ChangeToFightModeShowingId = 0;
            EventManager.instance.DispatchEvent(SettingManager.instance, "GUIDE_HINT_EVENT", new object[]
            {
                TownUI.GuideType.ChangeToFightMode
            });
        }
    }
    

    public PlayerModes GetPKModebyNO(byte no)
    {
        return this.pkmodeList.Find((PlayerModes e) =>
        {
            return e.no == no;
        });
    }

    private void _OnChangeModeCD(params object[] args)
    {
        int num = (int)args[0];
        if (num == 0)
        {
            PlayerChangeModeCdResp resp = args[1] as PlayerChangeModeCdResp;
            // Stores the server time as it is; it is read only through canChangeModeTime.
            this._canChangeModeTime = resp.time;
        }
    }

    public long canChangeModeTime
    {
        get
        {
            return this._canChangeModeTime;
        }
    }

    /// <summary>
    /// Values continue on from the last explicit one, so GANDE is 3, CAMP_GUILD is 21 and
    /// LASTNOTUSE is 26.
    /// </summary>
    public enum PKMode
    {
        NONE,
        PEACE,
        GUILD,
        GANDE,
        ALL = 10,
        CAMP_BATTLE = 20,
        CAMP_GUILD,
        WORLD_BOSS,
        CROSS_FIGHT,
        TEAM_BOSS,
        PK,
        LASTNOTUSE
    }
}
