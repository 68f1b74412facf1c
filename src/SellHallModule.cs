/*
 * Wires the sell hall into the shared PureMVC facade. Starting it registers the proxy, the
 * mediator and the command, and disposing it removes the same three by their names.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;
using PrireLin.Managers.Helper;
using PureMVC.Interfaces;

/**
 * 摊位市场模块
*/
public class SellHallModule : BaseModule
{
	public SellHallModule() : base(null)
	{
	}
	protected override void _Start()
	{
		BaseModule.facade.RegisterProxy (new SellHallProxy());
		
		BaseModule.facade.RegisterMediator (new SellHallMediator(_data));
		
		BaseModule.facade.RegisterCommand (SellHallCommand.NAME, typeof(SellHallCommand));
	}
	
	protected override void _Dispose()
	{
		BaseModule.facade.RemoveProxy (SellHallProxy.NAME);
		
		BaseModule.facade.RemoveMediator (SellHallMediator.NAME);

		BaseModule.facade.RemoveCommand (SellHallCommand.NAME);
	}
	
}
