/// <summary>
/// State of a continuous-recharge activity (continue_recharge_info[].a_state), by the single
/// recharge view's names; the values are NewActivityManager.eACTIVITY_TIME_STATE's, with which
/// the same field is compared.
/// </summary>
public enum ActivityState
{
    AS_ONLINE = NewActivityManager.eACTIVITY_TIME_STATE.RUNNING,
    AS_FINISHED = NewActivityManager.eACTIVITY_TIME_STATE.FIN,
    AS_DELETED = NewActivityManager.eACTIVITY_TIME_STATE.CLEAR
}
