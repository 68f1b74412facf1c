/*
 * Registers a SettingMediator when the module starts and removes it by its NAME when disposed.
 */
using PrireLin.Managers.Helper;
using PureMVC.Patterns;

public class SettingModule : BaseModule
{
    public SettingModule() : base(null) { }

    protected override void _Start()
    {
        facade.RegisterMediator(new SettingMediator(_data));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(SettingMediator.NAME);
    }
}
