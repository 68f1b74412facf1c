/*
 * EscortModule registers EscortProxy, EscortMediator and EscortCommand with the facade on start
 * and removes them by name on dispose. The mediator subscribes to no notifications and has empty
 * register and remove hooks. The constructor's data argument is not stored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using Config;
using UnityEngine;
using PrireLin.Managers.Helper;

public class EscortMediator : Mediator
{
    public static string NAME = "EscortMediator";

    private EscortView _UI;

    public EscortMediator( object data)
        : base(NAME)
    {

    }

    public override IList<string> ListNotificationInterests()
    {
        // With an empty interest list, the facade routes no notifications to HandleNotification.
        List<string> interestList = new List<string>();

        return interestList;
    }

    public override void HandleNotification(INotification notification)
    {
       

        switch (notification.Name)
        { 
        
           
           
        
        }
    }

    public override void OnRegister()
    {
        
    }

    public override void OnRemove()
    {
        
    }


}

public class EscortModule : BaseModule
{

    public EscortModule()
        : base(null)
    {

    }
    protected override void _Start()
    {
        facade.RegisterProxy(new EscortProxy());
        facade.RegisterMediator(new EscortMediator(_data));
        // The command is registered under EscortCommand.NAME, and the same key is used to remove
        // it.
        facade.RegisterCommand(EscortCommand.NAME, typeof(EscortCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(EscortProxy.NAME);
        facade.RemoveMediator(EscortMediator.NAME);
        facade.RemoveCommand(EscortCommand.NAME);
    }
}
