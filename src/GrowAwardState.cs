/// <summary>State of a growth-plan reward (GrowGiftInfoResp.state[].state): 1 can be claimed, 2 claimed (NewActivityGrowUpItem).</summary>
public enum GrowAwardState
{
    CAN_GET = 1
}
