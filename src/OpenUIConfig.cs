/// <summary>Function-open ids by WingActView's names; the value is FunctionHider.FunctionModule's.</summary>
public static class OpenUIConfig
{
    public enum OpenUIType
    {
        NEW_WING_DESC = (int)FunctionHider.FunctionModule.FM_MODULE_WING
    }
}
