/// <summary>
/// Constants of the buff display.
/// </summary>
public static class BuffManager
{
    /// <summary>
    /// Values of Buffcfg.isShow.
    /// </summary>
    public static class BuffShowType
    {
        public const int VISIBLE = 1;
    }
}
