// Stand-in for the NGUI plugin: UISpriteData, one named sprite of an atlas with its size.
public class UISpriteData
{
    public string name = "Sprite";
    public int x;
    public int y;
    public int width;
    public int height;
}
