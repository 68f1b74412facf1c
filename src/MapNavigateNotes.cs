/*
 * Notification names handled by MapNavigateMediator; MapNavigatePanel sends both.
 */
using UnityEngine;

public class MapNavigateNotes
{
    public const string MAPNANI_SHOW_PANEL = "MAPNANI_SHOW_PANEL";
    public const string MAPNANI_REFRESH_PANEL = "MAPNANI_REFRESH_PANEL";
}
