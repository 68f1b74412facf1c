/// <summary>
/// One tab of the dungeon floor panel: its title, the view prefab it opens, the function id that
/// unlocks it and the red-point key it shows.
/// </summary>
public class FloorPanelData
{
    public string Name;

    public string View;

    public int mUIId;

    public string RedPoint;
}
