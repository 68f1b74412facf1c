/// <summary>Function ids of the recharge window and the team; the values are FunctionHider.FunctionModule's.</summary>
public enum OpenFunctionId
{
    TEAM_INFO = (int)FunctionHider.FunctionModule.FM_MODULE_TEAM,
    RECHARGE = (int)FunctionHider.FunctionModule.FM_MODULE_FIRST_RECHARGE
}
