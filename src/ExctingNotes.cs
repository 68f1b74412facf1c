/// <summary>
/// String constants used as PureMVC notification names for info and panel requests; the mediator
/// subscribes to the boss, chicken, monster and skybox ones.
/// </summary>
public class ExctingNotes
{
    public const string EXCITING_GET_INFO = "EXCITING_GET_INFO";
    public const string EXCITING_SHOW_PANEL = "EXCITING_SHOW_PANEL";

    public const string BOSS_SHOW_PANEL = "BOSS_SHOW_PANEL";
    public const string CHICKEN_SHOW_PANEL = "CHICKEN_SHOW_PANEL";
    public const string MONSTER_SHOW_PANEL = "MONSTER_SHOW_PANEL";
    public const string SKYBOX_SHOW_PANEL = "SKYBOX_SHOW_PANEL";
}
