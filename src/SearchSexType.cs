/// <summary>Sex as PlayerVO.sex holds it (1 male, 2 female; TurnBasedPlayerView tests sex == 1 for the male art).</summary>
public enum SearchSexType
{
    Man = 1
}
