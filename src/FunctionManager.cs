/// <summary>
/// Function ids (openIndex of the function config) and the red-point ids of function units.
/// The red-point ids are RedPointConstant's. FM_PKZW is the PK scene function (FunctionContainer
/// checks the PK scene state under openIndex 84), FM_FB_JINGDI the forbidden-area floor of
/// FloorPanel (19), FM_GOD_WEAPON the god-weapon unit RedPointManager hangs its badges under (53),
/// FM_LIVENESS the vitality function (11); the god-armor level-up and rare-weapon practice ids are
/// those the function tables give them.
/// </summary>
public class FunctionManager
{
    public const int FM_PKZW = 84;
    public const int FM_FB_JINGDI = 19;
    public const int FM_GOD_WEAPON = 53;
    public const int FM_GODARMOR_LEVELUP = 120;
    public const int FM_ADD_RARE_WEAPON_PRACTICE = 121;
    public const int FM_LIVENESS = 11;

    public const string UNIT_REDPOINT_TASK_MAIN = RedPointConstant.TASK_MAIN;
    public const string UNIT_REDPOINT_TASK_SUB = RedPointConstant.TASK_SUB;
    public const string UNIT_REDPOINT_TASK_RI = RedPointConstant.TASK_RI;
    public const string UNIT_REDPOINT_TASK_TAOFA = RedPointConstant.TASK_TAOFA;
    public const string UNIT_REDPOINT_DD_DAILY_FULI = RedPointConstant.DD_DAILY_FULI;
    public const string UNIT_LOGIN_REWARD = RedPointConstant.LOGIN_REWARD;
}
