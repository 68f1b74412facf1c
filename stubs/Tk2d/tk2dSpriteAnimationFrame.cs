// Stand-in for the tk2d (2D Toolkit) plugin: one frame of a clip (which sprite it shows, and
// whether the animator raises its frame event when the frame is reached).
[System.Serializable]
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
    public bool triggerEvent;
}
