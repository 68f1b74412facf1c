// Stand-in for the tk2d (2D Toolkit) plugin: one sprite of a collection (only its name is kept).
[System.Serializable]
public class tk2dSpriteDefinition
{
    public string name;
}
