/// <summary>
/// Error codes of the arena replies (args[0]); 0 is success.
/// </summary>
public static class ErrorDef
{
    public enum Error
    {
        ERROR_SUCCESS = 0,
    }
}
