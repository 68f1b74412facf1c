/// <summary>
/// States of FirstRechargeGiftStateResp.state.
/// </summary>
public static class FirstRechargeGiftProtocol
{
    public enum FirstRechargeGiftState
    {
        UNRECHARGE_AND_UNGET_REWARD = 0,
        CAN_GET_REWARD = 1,
        GOT_REWARD = 2,
    }
}
