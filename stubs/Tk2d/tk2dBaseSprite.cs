// Stand-in for the tk2d (2D Toolkit) plugin: the base sprite. It holds which sprite of which
// collection it shows, its colour, scale and sorting order; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int SortingOrder;

    /// <summary>Shows the named sprite of the given collection; false (and nothing changes) when the collection has no such sprite.</summary>
    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        int id = newCollection.GetSpriteIdByName(spriteName);
        if (id < 0)
        {
            Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
            return false;
        }
        SetSprite(newCollection, id);
        return true;
    }

    /// <summary>Shows the named sprite of the current collection.</summary>
    public bool SetSprite(string spriteName)
    {
        if (Collection == null)
        {
            Debug.LogError("SetSprite - no collection on " + name + " for sprite " + spriteName);
            return false;
        }
        return SetSprite(Collection, spriteName);
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        Collection = newCollection;
        spriteId = newSpriteId;
    }
}
