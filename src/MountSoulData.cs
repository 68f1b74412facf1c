/// <summary>
/// Holds a NetProtocol MountSoul together with an array of PlayerChangeInt64 entries.
/// </summary>
public class MountSoulData
{
    public NetProtocol.PlayerChangeInt64[] attrs;

    public NetProtocol.MountSoul soul;
}
