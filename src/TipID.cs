/// <summary>
/// Holds integer tip identifiers as const fields, which are copied into callers when they are
/// built.
/// </summary>
public class TipID
{
    public const int QUIT_GUILD = 2102;  //退出政帮时弹出
}
