/*
 * Sets up the reward feature on start by registering its proxy, mediator and command with the
 * facade, and removes the same three by name on dispose.
 */
using UnityEngine;
using PrireLin.Managers;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers.Helper;
using Config;
using NetProtocol;

public class RewardModule : BaseModule
{
    public RewardModule() : base(null)
    { 
    }
    protected override void _Start()
    {
        facade.RegisterProxy(new RewardProxy());
        facade.RegisterMediator(new RewardMediator(_data));
        facade.RegisterCommand(RewardCommand.NAME, typeof(RewardCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(RewardProxy.NAME);
        facade.RemoveMediator(RewardMediator.NAME);
        facade.RemoveCommand(RewardCommand.NAME);
    }	
}
