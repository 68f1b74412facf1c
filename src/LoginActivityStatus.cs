/// <summary>Status of a login-activity day (LoginActivityResp.activity_data[].status): 1 has a reward to claim.</summary>
public enum LoginActivityStatus
{
    HasAward = 1
}
