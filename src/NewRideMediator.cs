/*
 * Connects the mount panel to the PureMVC notifications. Opening the panel triggers a mount info
 * request through NewRideCommand. The reply is cached in info and pushed to NewRidePanel if it is
 * open, so a later show can redraw from the cache. Mount up/down replies update the panel buttons
 * while the panel is visible, and currency or backpack events refresh the coin display.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class NewRideMediator : Mediator
{
   

    public static string NAME = "NewRideMediator";
    /// <summary>
    /// Looked up again on every access from the open MountPanel; it is null when that panel is not
    /// loaded, so every caller checks it.
    /// </summary>
    private NewRidePanel _UI { get { MountViewPanel panel = (MountViewPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Mount/MountPanel");
    if (panel) return panel.GetComponentInChildren<NewRidePanel>(); return null; } }

    /// <summary>
    /// Last MountGetResp received; it stays null until the first info reply arrives.
    /// </summary>
    private MountGetResp info;

    public NewRideMediator(object DataManager): base( NewRideMediator.NAME)
    {

    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("NEW_MOUNT_SHOW_PANEL");
        list.Add("NEW_MOUNT_GET_INFO_COMP");
        list.Add("NEW_MOUNT_UP_DOWN_COMP");
        list.Add("NEW_MOUNT_PRACTICE_COMP");
        list.Add("NEW_MOUNT_OPEN_PANEL");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "NEW_MOUNT_SHOW_PANEL":
                showRidePanel();
                break;
            case "NEW_MOUNT_OPEN_PANEL":
                SendInfo();
                break;
            case "NEW_MOUNT_GET_INFO_COMP":
                infoRide((MountGetResp)notification.Body);
                // After caching, an event on MountManager asks listeners to refresh the fashion
                // panel.
                EventManager.Dispatch(ManagerTemplate<MountManager>.instance, "UPDATA_MOUNT_FASHION_PANEL", new object[0]);
                break;
            case "NEW_MOUNT_UP_DOWN_COMP":
                updownRide((MountUpDownResp)notification.Body);
                break;
        }
    }

    public override void OnRegister()
    {
        ///货币监听
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", new EventListener(UpdateCoins));
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", new EventListener(UpdateCoins));
        // Asks PlayerManager to raise UPDATE_PLAYER_INFO on this mediator when any of the four
        // coin and gold properties changes, which reaches UpdateCoins through the listener above.
        GameEventNeedNotify msg = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        msg.addIntProp(PlayerProperty.IntPropertyUpdateType.coin);
        msg.addIntProp(PlayerProperty.IntPropertyUpdateType.gold);
        msg.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_coin);
        msg.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_gold);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(msg);

    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", new EventListener(UpdateCoins));
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", new EventListener(UpdateCoins));
    }

    void UpdateCoins(params object[] args)
    {
        if (_UI != null)
        {
            _UI._RefreshCoin();
        }
    }
   
	void SendInfo(){
        MountGetReq info = new MountGetReq();
        info.id = PlayerManager.me.id;
        // Sent under NewRideCommand.NAME with the type NEW_MOUNT_GET_INFO, which the command maps
        // to proxy.rideInfo.
        SendNotification(NewRideCommand.NAME, info, "NEW_MOUNT_GET_INFO");
    }
	
	
	// 显示坐骑面板
    void showRidePanel()
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mount/MountPanel");
		// The panel is shown first so that _UI can find it; cached info is drawn only if a reply
		// has already arrived.
		if(_UI!=null&&info!=null)
			_UI.ShowInfo(info);
    }

    void infoRide(MountGetResp rep)
    {
        info = rep;
        if (_UI != null) _UI.ShowInfo(rep);
    }

    /// <summary>
    /// 更换坐骑状态
    /// </summary>
    /// <param name="rep"></param>
    void updownRide(MountUpDownResp rep)
    {
        if (_UI != null)
        {
            // Replies that reach a hidden panel are dropped; OnEnable later rebuilds the buttons
            // from MountManager.MountInfo.
            if (_UI.gameObject.activeInHierarchy)
            {
                _UI.UpDown(rep);
            }
        }
    }
}
