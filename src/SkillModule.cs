/*
 * Registers the skill proxy, command and mediator with the facade in _Start, and removes each one
 * under the same name in _Dispose.
 */
using UnityEngine;
using PrireLin.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;


public class SkillModule : BaseModule
{
    public SkillModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new SkillProxy());
        facade.RegisterCommand(SkillCommand.NAME, typeof(SkillCommand));
        // The module's _data is passed on, but the SkillMediator constructor does not use it.
        facade.RegisterMediator(new SkillMediator(_data));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(SkillProxy.NAME);
        facade.RemoveMediator(SkillMediator.NAME);
        facade.RemoveCommand(SkillCommand.NAME);
    }
}
