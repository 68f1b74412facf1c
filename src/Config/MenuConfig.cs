namespace Config
{
    /// <summary>
    /// Panel ids of the server's function list that PlayerManager treats specially; the values are
    /// FunctionHider.FunctionModule's and OwnFunction's (the escort ones announce the info and
    /// common escorts), and 106 is the strengthen function.
    /// </summary>
    public enum MenuConfig
    {
        MENU_MAIL = (int)global::FunctionHider.FunctionModule.FM_MODULE_MAIL,
        MENU_PVP = (int)global::FunctionHider.FunctionModule.FM_MODULE_PK_MODE,
        MENU_EATHEVIL = (int)global::OwnFunction.day_escort_info,
        ESCORT_COMMON = (int)global::OwnFunction.day_escort_common,
        NEW_STRENGTHEN = (int)global::EnumFunctionID.craft_enhance
    }
}
