/*
 * A PureMVC proxy that turns WingManager's event-manager events into PureMVC notifications with
 * the same names, and sends wing practice requests to the server. Listeners are added in
 * OnRegister and removed in OnRemove, so they last exactly as long as the proxy is registered.
 */
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

public class WingProxy : Proxy
{
    public static string NAME = "WingProxy";

    public WingProxy()
        : base(NAME)
    {

    }

    public override void OnRegister()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<WingManager>.instance, "WING_PROGRESS_UPDATE", _OnWingPGUpdate, false, false);
        EventManager.instance.AddEventListener(ManagerTemplate<WingManager>.instance, "WING_DATA_UPDATE", _OnWingDataUpdate, false, false);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<WingManager>.instance, "WING_PROGRESS_UPDATE", _OnWingPGUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<WingManager>.instance, "WING_DATA_UPDATE", _OnWingDataUpdate);
    }

    /// <summary>
    /// The event arguments are dropped, so listeners of the notification get no body.
    /// </summary>
    private void _OnWingDataUpdate(params object[] args)
    {
        SendNotification("WING_DATA_UPDATE");
    }

    private void _OnWingPGUpdate(params object[] args)
    {
        SendNotification("WING_PROGRESS_UPDATE");
    }

    /// <summary>
    /// Sends body unchanged, so the caller must build the payload that WING_PRACTICE_REQ expects.
    /// </summary>
    public void UpgradeWing(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.WING_PRACTICE_REQ, body);
    }
}
