/*
 * Ties the LaoHuJi feature to the module lifecycle: starting registers a new LaoHuJiMediator with
 * the shared facade, and disposing removes it by its NAME.
 */
using PrireLin.Managers;
using Config;
using PureMVC.Patterns;
using PrireLin.Managers.Helper;
using NetProtocol;

public class LaoHuJiModule : BaseModule
{
	public LaoHuJiModule() : base(null)
	{
		
	}

	protected override void _Start()
	{
		BaseModule.facade.RegisterMediator(new LaoHuJiMediator(_data));
	}

	protected override void _Dispose()
	{
		BaseModule.facade.RemoveMediator(LaoHuJiMediator.NAME);
	}
}
