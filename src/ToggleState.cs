/// <summary>State of the continue-recharge button (ContinueRechargeResp.status).</summary>
public enum ToggleState
{
    NoShow = 0,
    ShineFree = 2
}
