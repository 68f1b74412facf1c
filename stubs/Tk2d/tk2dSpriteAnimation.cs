// Stand-in for the tk2d (2D Toolkit) plugin: an animation library, the list of clips an animator
// picks from by id or name.
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public tk2dSpriteAnimationClip GetClipById(int id)
    {
        if (id < 0 || id >= clips.Length) return null;
        return clips[id];
    }

    public int GetClipIdByName(string name)
    {
        for (int i = 0; i < clips.Length; i++)
            if (clips[i] != null && clips[i].name == name)
                return i;
        return -1;
    }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        return GetClipById(GetClipIdByName(name));
    }
}
