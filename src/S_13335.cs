/// <summary>
/// The message code 13335.
/// </summary>
public static class S_13335
{
    public const int id = 13335;
}
