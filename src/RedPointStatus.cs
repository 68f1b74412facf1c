/// <summary>
/// Integer red point states: HIDE is 0 and SHOW is 1.
/// </summary>
public class RedPointStatus
{
    public const int HIDE = 0;
    public const int SHOW = 1;
}
