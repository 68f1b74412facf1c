/// <summary>
/// Notification names handled by SettingMediator; the strings must match what the senders use.
/// </summary>
public class SettingNotes
{
    #region
        /// <summary>
        /// 点击显示设置面板
        /// </summary>
        public const string SHOW_SETTING_PANEL = "SHOW_SETTING_PANEL";

        /// <summary>
        /// 自动挂机时选择药物背包物品
        /// </summary>
        public const string SELECT_ITEM = "SELECT_ITEM";
    #endregion

        /// <summary>
        /// 自动挂机时显示选择药物面板
        /// </summary>
        public const string SHOW_SELECT_PANEL = "SHOW_SELECT_PANEL";
}
