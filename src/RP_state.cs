/// <summary>Payment state of a daily first-recharge row (p_state).</summary>
public enum RP_state
{
    PAY_NOT_GIVE = 0,
    PAY_CAN_GIVE = 1,
    PAY_GIVE = 2
}
