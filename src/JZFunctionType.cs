/// <summary>Function id of the team; the value is FunctionHider.FunctionModule's.</summary>
public static class JZFunctionType
{
    public const int Group = (int)FunctionHider.FunctionModule.FM_MODULE_TEAM;
}
