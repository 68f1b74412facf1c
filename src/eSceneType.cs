/// <summary>Scene type of the arena (15: the arena HUD TownModule shows).</summary>
public enum eSceneType
{
    ESCENE_ARENA = 15
}
