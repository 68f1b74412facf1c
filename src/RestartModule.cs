/*
 * Restarts the client: clears pools, managers and extra modules, reinitialises config and data,
 * then enters InitializeModule with true.
 */
using PrireLin.Managers;
using PrireLin.Managers.Helper;

public class RestartModule : BaseModule
{
	
	public RestartModule():base("Initialize")
	{
		
	}
	
	protected override void _Start()
	{
        Pool.CleanAll();
        Manager.Dispose();
		ModuleManager.instance.RemoveAllAdditionalModule();
        ManagerTemplate<ConfigManager>.instance.Init();
        ManagerTemplate<DataManager>.instance.Init();
		ModuleManager.instance.GotoModule(typeof(InitializeModule),true);
	}
	
	protected override void _Dispose()
	{
		
	}
}
