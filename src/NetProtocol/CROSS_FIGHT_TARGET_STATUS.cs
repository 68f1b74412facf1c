namespace NetProtocol
{
    /// <summary>State of a cross-server fight target.</summary>
    public enum CROSS_FIGHT_TARGET_STATUS
    {
        STATUS_NORMAL = 0
    }
}
