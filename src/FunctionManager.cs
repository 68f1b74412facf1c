/// <summary>
/// Function ids (openIndex of the function config) and the red-point ids of function units.
/// The red-point ids are RedPointConstant's. FM_PKZW is the PK scene function (FunctionContainer
/// checks the PK scene state under openIndex 84). The other function ids are not named anywhere in
/// the code and live only in the function table; -1 (no such function) stands for them, so those
/// checks answer "not open" until the ids are known.
/// </summary>
public class FunctionManager
{
    public const int FM_PKZW = 84;
    public const int FM_FB_JINGDI = -1;
    public const int FM_GOD_WEAPON = -1;
    public const int FM_GODARMOR_LEVELUP = -1;
    public const int FM_ADD_RARE_WEAPON_PRACTICE = -1;
    public const int FM_LIVENESS = -1;

    public const string UNIT_REDPOINT_TASK_MAIN = RedPointConstant.TASK_MAIN;
    public const string UNIT_REDPOINT_TASK_SUB = RedPointConstant.TASK_SUB;
    public const string UNIT_REDPOINT_TASK_RI = RedPointConstant.TASK_RI;
    public const string UNIT_REDPOINT_TASK_TAOFA = RedPointConstant.TASK_TAOFA;
    public const string UNIT_REDPOINT_DD_DAILY_FULI = RedPointConstant.DD_DAILY_FULI;
    public const string UNIT_LOGIN_REWARD = RedPointConstant.LOGIN_REWARD;
}
