/// <summary>
/// Error code of a reply (args[0]); 0 is success.
/// </summary>
public enum ResultNo
{
    Result_OK = 0,
}
