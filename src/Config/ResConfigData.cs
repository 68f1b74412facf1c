namespace Config
{
    /// <summary>Panel paths that config-driven features open by constant.</summary>
    public static class ResConfigData
    {
        public const string DAILY_ACTIVITY_PANEL = "UI/Prefab/DailyActivity/DailyActivityPanel";
    }
}
