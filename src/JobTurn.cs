/// <summary>Careers by TurnBasedPlayerView's name; the values are Career's.</summary>
public enum JobTurn
{
    WARRIOR = (int)Career.WARRIOR
}
