// Stand-in for the tk2d (2D Toolkit) plugin: a named clip, its frames, frame rate and wrap mode.
[System.Serializable]
public class tk2dSpriteAnimationClip
{
    // Values as tk2d numbers them.
    public enum WrapMode { Loop = 0, Once = 2 }

    public string name = "Default";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30.0f;
    public WrapMode wrapMode = WrapMode.Loop;

    public tk2dSpriteAnimationFrame GetFrame(int n)
    {
        return frames[n];
    }
}
