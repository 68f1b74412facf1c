namespace NetProtocol
{
    /// <summary>Buy state of a recharge fund.</summary>
    public enum E_RechargeStates
    {
        STATES_OF_RECHARGE_TYPE_NO_BUY = 0
    }
}
