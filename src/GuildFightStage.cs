/// <summary>
/// Guild manor war stage codes, compared as ints against server stage values.
/// </summary>
public class GuildFightStage
{
    public enum StageType : int
    {
        none = 0,
        STAGE_APPLY = 1,
        STAGE_MATCH = 2,
        STAGE_PREPARE = 3,
        STAGE_START = 4,
        STAGE_END = 5,
        STAGE_SUNDAY = 6,
        STAGE_GRAY = 7,
    }
}
