using PureMVC.Patterns;

/// <summary>
/// The game's facade under its application name; it is the one PureMVC facade.
/// </summary>
public class ApplicationFacade
{
    public static Facade Instance
    {
        get { return Facade.Instance; }
    }
}
