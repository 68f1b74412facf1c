/*
 * Wires the backpack feature and its rare wear, rare weapon and fashion features into the PureMVC
 * facade. _Start registers a proxy, a command and a mediator for each feature, and every mediator
 * receives the module's _data. _Dispose removes all twelve of them by their static NAME values.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;

public class BackPackModule : PrireLin.Managers.Helper.BaseModule
{
	public BackPackModule() : base(null) {}
	
	#region _Start

	protected override void _Start()
	{
		// Within each group the proxy is registered first, so it already exists when that group's
		// mediator is registered.
		facade.RegisterProxy(new BackPackProxy());
		facade.RegisterCommand(BackPackCommand.NAME, typeof(BackPackCommand));
		facade.RegisterMediator(new BackPackMediator(_data));

        facade.RegisterProxy(new RareWearProxy());
        facade.RegisterCommand(RareWearCommand.NAME, typeof(RareWearCommand));
        facade.RegisterMediator(new RareWearMediator(_data));

        facade.RegisterProxy(new RareWeaponProxy());
        facade.RegisterCommand(RareWeaponCommand.NAME, typeof(RareWeaponCommand));
        facade.RegisterMediator(new RareWeaponMediator(_data));

        facade.RegisterProxy(new FashionProxy());
        facade.RegisterCommand(FashionCommand.NAME, typeof(FashionCommand));
        facade.RegisterMediator(new FashionMediator(_data));
	}

	#endregion

	#region _Dispose

    protected override void _Dispose()
	{
		// Removal is by each type's static NAME, which must match the name the instance registered
		// under.
		facade.RemoveProxy(BackPackProxy.NAME);
		facade.RemoveMediator(BackPackMediator.NAME);
		facade.RemoveCommand(BackPackCommand.NAME);

        facade.RemoveProxy(RareWearProxy.NAME);
        facade.RemoveMediator(RareWearMediator.NAME);
        facade.RemoveCommand(RareWearCommand.NAME);

        facade.RemoveProxy(RareWeaponProxy.NAME);
        facade.RemoveMediator(RareWeaponMediator.NAME);
        facade.RemoveCommand(RareWeaponCommand.NAME);

        facade.RemoveProxy(FashionProxy.NAME);
        facade.RemoveMediator(FashionMediator.NAME);
        facade.RemoveCommand(FashionCommand.NAME);
	}
	
	#endregion
}
