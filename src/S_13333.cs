/// <summary>
/// The message code 13333.
/// </summary>
public static class S_13333
{
    public const int id = 13333;
}
