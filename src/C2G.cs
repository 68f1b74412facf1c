/// <summary>
/// Message codes of the cross-server shop; each value is the [Cmd] code of the message it names.
/// </summary>
public static class C2G
{
    public enum Cmd
    {
        CROSS_MATCH_PROBABILITY_SHOP_REFRESH = 46022,
    }
}
