/// <summary>Red-point state of a node (RedPointNode.GetRedStatus()); the value is RedStatus'.</summary>
public static class SwState
{
    public const int Show = RedStatus.HadRed;
}
