/// <summary>
/// Which chapter-opening conditions DungeonsManager.GetMaxChpaterFunEx reads: 2 experience,
/// 3 boss, any other the normal chapter map.
/// </summary>
public enum DungeonType
{
    eDungeonNormal = 1
}
