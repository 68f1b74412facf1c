/// <summary>Sex required by goods (0 for either sex, as ItemManager reads it); the others are SearchSexType's.</summary>
public enum SexType
{
    NONE = 0,
    MALE = (int)SearchSexType.Man
}

// SEXTYPE lives in this file because a file SEXTYPE.cs would clash with SexType.cs on case-insensitive builds.
/// <summary>Sex by TurnBasedPlayerView's name; the values are SearchSexType's.</summary>
public enum SEXTYPE
{
    MALE = (int)SearchSexType.Man
}
