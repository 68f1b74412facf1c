/// <summary>Function ids behind the escort portals; the escort ids are OwnFunction's.</summary>
public enum OpenFunEnumDef
{
    DailyEscortCommon = (int)OwnFunction.day_escort_common,
    DailyEscortInfo = (int)OwnFunction.day_escort_info,
    DailyEscortTask = 101
}
