namespace NetProtocol
{
    /// <summary>Kinds of fund award conditions.</summary>
    public enum AwardType
    {
        AWARD_TYPE_LEVEL = 1,
        AWARD_TYPE_POWER = 2
    }
}
