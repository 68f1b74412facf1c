/*
 * Bridges the event manager to PureMVC. While registered, it listens for ROLE_HIDE_PROPERTY_PAGE
 * raised on the UIManager and re-sends it as a notification; OnRemove unsubscribes the same
 * handler.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;
using Config;
using UnityEngine;

public class RoleProxy : Proxy
{
    public RoleProxy() : base(NAME) { }

    public static string NAME = "RoleProxy";

    public override void OnRegister()
    {
        PrireLin.Managers.EventManager.instance.AddEventListener(ManagerTemplate<UIManager>.instance, RoleNotes.ROLE_HIDE_PROPERTY_PAGE, _HidePorpertyPage);
    }

    public override void OnRemove()
    {
        PrireLin.Managers.EventManager.instance.RemoveEventListener(ManagerTemplate<UIManager>.instance, RoleNotes.ROLE_HIDE_PROPERTY_PAGE, _HidePorpertyPage);
    }

    void _HidePorpertyPage(params object[] args)
    {
        // The event needs at least one argument; the first becomes the notification body.
        SendNotification(RoleNotes.ROLE_HIDE_PROPERTY_PAGE, args[0]);
    }
}
