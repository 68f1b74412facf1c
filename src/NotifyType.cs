/// <summary>The notes TownMediator listens to; the values are those of TownNotes, PKModeNotes and GuildNotes.</summary>
public class NotifyType
{
    /// <summary>
    /// Being const, these can be case labels, and each equals its source value, so a note sent
    /// under either name reaches the same handler.
    /// </summary>
    public const string CHAT_GROUP_SHOW = TownNotes.CHAT_GROUP_SHOW;
    public const string CHECK_AND_SHOW_ACHIEVEMENT_TIPS = TownNotes.CHECK_AND_SHOW_ACHIEVEMENT_TIPS;
    /// <summary>
    /// The local name differs from the TownNotes member, CHECK_AND_SHOW_CHAT_MESSAGE_TIPS; search
    /// for that name when tracing senders.
    /// </summary>
    public const string CHECK_AND_SHOW_PRIVATE_CHAT_MESSAGE_TIPS = TownNotes.CHECK_AND_SHOW_CHAT_MESSAGE_TIPS;
    public const string GUILD_QUIT = GuildNotes.GUILD_QUIT;
    public const string HURTED_TIPS = TownNotes.HURTED_TIPS;
    public const string PING_STATUS_CHANGE = TownNotes.PING_STATUS_CHANGE;
    /// <summary>
    /// PKMODE_REFLESH_ICON keeps the PKModeNotes spelling, so it can be found under the same name.
    /// </summary>
    public const string PKMODE_REFLESH_ICON = PKModeNotes.PKMODE_REFLESH_ICON;
    public const string PKMODE_SHOW_COUNTER = PKModeNotes.PKMODE_SHOW_COUNTER;
    public const string RANDOW_ESCORT = TownNotes.RANDOW_ESCORT;
    public const string REQASSIST = TownNotes.REQASSIST;
    public const string SHOWN_ARENA_PANEL = TownNotes.SHOWN_ARENA_PANEL;
    /// <summary>
    /// ShowSwipeTips aliases TownNotes.ShowSwipedTips; the two spellings name one note.
    /// </summary>
    public const string ShowSwipeTips = TownNotes.ShowSwipedTips;
    public const string TOWN_BUFF_UPDATE = TownNotes.TOWN_BUFF_UPDATE;
    public const string TOWN_FUN_OPEN_GUILD = TownNotes.TOWN_FUN_OPEN_GUILD;
    public const string TOWN_HIDE_BUFF_DES = TownNotes.TOWN_HIDE_BUFF_DES;
    public const string TOWN_MAP_NAME_UPDATE = TownNotes.TOWN_MAP_NAME_UPDATE;
    public const string TOWN_OPEN_POTION_STORAGE = TownNotes.TOWN_OPEN_POTION_STORAGE;
    public const string TOWN_PLAYER_INFO_UPDATE = TownNotes.TOWN_PLAYER_INFO_UPDATE;
    public const string TOWN_SELECT_USE_POTION = TownNotes.TOWN_SELECT_USE_POTION;
    /// <summary>
    /// TOWN_SET_MAIN_UI_STYLE aliases TownNotes.TOWN_SET_MAIN_UI_STYPE, so senders use the other
    /// spelling.
    /// </summary>
    public const string TOWN_SET_MAIN_UI_STYLE = TownNotes.TOWN_SET_MAIN_UI_STYPE;
    public const string TOWN_SHOW_BUFF_DES = TownNotes.TOWN_SHOW_BUFF_DES;
    public const string TOWN_SHOW_ENDLESS_TIPS = TownNotes.TOWN_SHOW_ENDLESS_TIPS;
    public const string TOWN_SHOW_PLAYER_INTERACTION = TownNotes.TOWN_SHOW_PLAYER_INTERACTION;
    public const string TOWN_SKILL_ICON_UPDATE = TownNotes.TOWN_SKILL_ICON_UPDATE;
    public const string TOWN_UPDATE_PLAYER_LV = TownNotes.TOWN_UPDATE_PLAYER_LV;
    public const string UPDATE_EXP_FIND_VIEW = TownNotes.UPDATE_EXP_FIND_VIEW;
    public const string UPDATE_MAP_CHEST_VIEW = TownNotes.UPDATE_MAP_CHEST_VIEW;
}
