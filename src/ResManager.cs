/// <summary>Root of the panel prefabs; callers append "&lt;Feature&gt;/&lt;Name&gt;".</summary>
public static class ResManager
{
    public const string UI_PREFAB_PATH = "UI/Prefab/";
}
