/*
 * Wires the daily login gift feature into PureMVC. The module registers a proxy, the command and a
 * mediator. The mediator's constructor at once sends the command with the
 * DAILYLOGIN_GET_SERVER_GIFT_DATA type, and the command calls the proxy, which sends the request
 * through ProtocolManager. The mediator opens the gift panel when the player manager raises
 * TOWN_PANLE_FUN_OPEN for panel id 57 and closes it on CLOSE_PANEL. Claiming a day's reward goes
 * through the same command with the TAKE_ITEM type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Routes requests by the notification's Type, not its Name: TAKE_ITEM and
/// DAILYLOGIN_GET_SERVER_GIFT_DATA; any other type sent under this command name does nothing.
/// </summary>
public class DailyLoginGiftCommand : SimpleCommand
{
    public static string NAME = "DailyLoginGiftCommand";

    public override void Execute(INotification notification)
    {
        // The proxy is looked up on every call, so it has to be registered before any notification
        // is sent under this command's name.
        DailyLoginGiftProxy proxy = base.Facade.RetrieveProxy(DailyLoginGiftProxy.NAME) as DailyLoginGiftProxy;
        switch (notification.Type)
        {
            case DailyLoginGiftNotes.TAKE_ITEM:
                // The body is cast directly: a body of another type throws InvalidCastException,
                // while null passes through.
                proxy.takeItem((NetProtocol.PlayerLoginRewardReq)notification.Body);
                break;
            case DailyLoginGiftNotes.DAILYLOGIN_GET_SERVER_GIFT_DATA:
                proxy.getServerGiftData((NetProtocol.PlayerLoginRewardDataReq)notification.Body);
                break;
        }
    }
}

public class DailyLoginGiftMediator : Mediator
{
    public static string NAME = "DailyLoginGiftMediator";

    private DailyLoginGiftScene _scene;

    private DailyLoginGiftView _UI
    {
        get
        {
            // Looked up on each access, and null when the panel is not open; onShowPanel uses this
            // as its toggle test.
            return ManagerTemplate<UIManager>.instance.getPanel(ResManager.UI_PREFAB_PATH + "DailyLoginGift/" + "DailyLoginGiftPanel") as DailyLoginGiftView;
        }
    }

    private NetProtocol.PlayerLoginRewardDataResp response;

    public DailyLoginGiftMediator(object data) : base(NAME)
    {
        // The body is null, so the proxy forwards a null request.
        this.SendNotification(DailyLoginGiftCommand.NAME, null, DailyLoginGiftNotes.DAILYLOGIN_GET_SERVER_GIFT_DATA);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> _list = new List<string>();
        // CLOSE_PANEL is the only subscribed name; other DailyLoginGiftNotes names reach this
        // mediator only if they are added here.
        _list.Add(DailyLoginGiftNotes.CLOSE_PANEL);
        return _list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case DailyLoginGiftNotes.CLOSE_PANEL: this.onClosePanel();
                break;
        }
    }
    /// <summary>
    /// Toggles the panel: closes it when it is open, otherwise shows it.
    /// </summary>
    private void onShowPanel()
    {
        if (_UI != null)
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(ResManager.UI_PREFAB_PATH + "DailyLoginGift/" + "DailyLoginGiftPanel", true);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel(ResManager.UI_PREFAB_PATH + "DailyLoginGift/" + "DailyLoginGiftPanel", true, string.Empty);
        }
    }

    private void onClosePanel()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(ResManager.UI_PREFAB_PATH + "DailyLoginGift/" + "DailyLoginGiftPanel", true);
    }

    public override void OnRegister()
    {
        // Added on register and removed in OnRemove with the same target, event name and delegate,
        // so the two calls have to stay in step.
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "TOWN_PANLE_FUN_OPEN", onTownPanelFunOpen);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "TOWN_PANLE_FUN_OPEN", onTownPanelFunOpen);
    }

    private void onTownPanelFunOpen(params object[] args)
    {
        // Expects the first argument to be a PanelId; only id 57 opens the gift panel.
        NetProtocol.PanelId pid = args[0] as NetProtocol.PanelId;
        if (pid.id == 57)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel(ResManager.UI_PREFAB_PATH + "DailyLoginGift/" + "DailyLoginGiftPanel", true, string.Empty);
        }
    }
}

/// <summary>
/// Registration order matters: the proxy and the command exist before the mediator, whose
/// constructor sends the command that asks the proxy for the gift data.
/// </summary>
public class DailyLoginGiftModule : BaseModule
{
    public DailyLoginGiftModule() : base(null) { }
    protected override void _Start()
    {
        facade.RegisterProxy(new DailyLoginGiftProxy());
        facade.RegisterCommand(DailyLoginGiftCommand.NAME, typeof(DailyLoginGiftCommand));
        facade.RegisterMediator(new DailyLoginGiftMediator(_data));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(DailyLoginGiftProxy.NAME);
        facade.RemoveMediator(DailyLoginGiftMediator.NAME);
        facade.RemoveCommand(DailyLoginGiftCommand.NAME);
    }
}

public class DailyLoginGiftNotes
{
    public const string CLOSE_PANEL = "CLOSE_PANEL";
    public const string TAKE_ITEM = "TAKE_ITEM";
    public const string TAKE_ITEM_SUCCESS = "TAKE_ITEM_SUCCESS";
    public const string DAILYLOGIN_SHOW_PANEL = "DAILYLOGIN_SHOW_PANEL";
    public const string DAILYLOGIN_REFRESH_PANEL = "DAILYLOGIN_REFRESH_PANEL";
    public const string DAILYLOGIN_GET_SERVER_GIFT_DATA = "DAILYLOGIN_GET_SERVER_GIFT_DATA";
    public const string DAILYLOGIN_RETURN_SERVER_GIFT_DATA = "DAILYLOGIN_RETURN_SERVER_GIFT_DATA";
}

public class DailyLoginGiftProxy : Proxy
{
    public static string NAME = "DailyLoginGiftProxy";
    public DailyLoginGiftProxy() : base(NAME)
    {
    }

    public void getServerGiftData(NetProtocol.PlayerLoginRewardDataReq request)
    {
        // Sends the request under message id S_13108.id; nothing is returned here.
        ProtocolManager.instance.SendMessage(NetProtocol.S_13108.id, request);
    }

    public void takeItem(NetProtocol.PlayerLoginRewardReq request)
    {
        // Sends the claim under S_13109.id, carrying the day index that OneDayLoginGift sets.
        ProtocolManager.instance.SendMessage(NetProtocol.S_13109.id, request);
    }

    public override void OnRegister()
    {
    }
}
