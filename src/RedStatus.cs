/// <summary>Red-point state of a node (RedPointNode.GetRedStatus()).</summary>
public static class RedStatus
{
    public const int HadRed = 1;
}
