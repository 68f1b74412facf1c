/// <summary>
/// Result of the role login (AccountLoginResp.result); 0 is success, as for every server reply.
/// </summary>
public enum ServerLoginResult
{
    SUCCESS = 0,
}
