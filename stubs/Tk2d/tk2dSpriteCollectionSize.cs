// Stand-in for the tk2d (2D Toolkit) plugin: how a runtime-built collection is sized. Nothing is
// drawn, so it carries no values.
public class tk2dSpriteCollectionSize
{
    public static tk2dSpriteCollectionSize ForTk2dCamera()
    {
        return new tk2dSpriteCollectionSize();
    }
}
