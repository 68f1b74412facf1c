/// <summary>
/// Operations of list updates such as TeamDropsResp.op.
/// </summary>
public static class ProtocolDef
{
    public const int OP_ADD = 1;
    public const int OP_DEL = 2;
    public const int OP_SET = 3;
    public const int OP_DELALL = 4;
}
