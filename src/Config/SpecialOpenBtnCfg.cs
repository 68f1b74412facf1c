namespace Config
{
    /// <summary>Function ids of the daily task tab (81, the unit RedPointManager hangs MB_RICHANG under) and the guild (taofa) task tab, whose id no caller shows.</summary>
    public static class SpecialOpenBtnCfg
    {
        public enum EventsId
        {
            TaskRi = 81,
            TaskTaofa = 103
        }
    }
}
