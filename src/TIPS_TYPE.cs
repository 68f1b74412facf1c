/// <summary>
/// Kind of item tip: the plain backpack tip is the one src shows.
/// </summary>
public enum TIPS_TYPE
{
    TT_BACKNORAML,
}
