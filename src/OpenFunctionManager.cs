/// <summary>Function-open ids by DungeonScenePlane's names.</summary>
public static class OpenFunctionManager
{
    public enum INDEX
    {
        WORLD_BOSS = 63,
        ONEDISCOUNTSTORE = 65
    }
}
