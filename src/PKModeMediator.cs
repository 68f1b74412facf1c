/*
 * Mediator registered under a fixed name for the PK mode module. It lists no notification
 * interests, so PureMVC never routes anything to HandleNotification. Its constructor and register
 * and remove hooks do nothing, and the scene and view fields are never assigned.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class PKModeMediator : Mediator
{
    private PKModeScene _scene;
    private PKModeView _UI;

    public static string NAME = "PKModeMediator";

    public PKModeMediator(object data) : base(NAME)
    {
     
    }

    public override IList<string> ListNotificationInterests() {
        IList<string> notifications = new List<string>();
        return notifications;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
          
        }
    }
    private void OnRefleshIcon()
    { 
    }
    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

    private void _OnSceneEnter(params object[] args)
    {
    }

}
