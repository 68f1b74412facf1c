/// <summary>State of the guild activity (GuildManager.mGDSR.state).</summary>
public enum eActivityState
{
    STATE_OPENED = 1
}
