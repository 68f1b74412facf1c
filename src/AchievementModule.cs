using PrireLin.Managers.Helper;

/// <summary>
/// Registers the achievement proxy on start and removes it on dispose.
/// </summary>
public class AchievementModule : BaseModule
{
    public AchievementModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new AchievementProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(AchievementProxy.NAME);
    }
}
