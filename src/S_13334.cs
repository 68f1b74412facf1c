/// <summary>
/// The message code 13334.
/// </summary>
public static class S_13334
{
    public const int id = 13334;
}
