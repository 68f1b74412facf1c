// Stand-in for the tk2d (2D Toolkit) plugin: makes the object's sprite show a whole texture, by
// building a one-sprite collection for it.
using UnityEngine;

public class tk2dSpriteFromTexture : MonoBehaviour
{
    public Texture texture;
    public tk2dSpriteCollectionSize spriteCollectionSize = new tk2dSpriteCollectionSize();
    public tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.MiddleCenter;

    private tk2dSpriteCollectionData spriteCollection;

    public void Create(tk2dSpriteCollectionSize spriteCollectionSize, Texture texture, tk2dBaseSprite.Anchor anchor)
    {
        this.spriteCollectionSize = spriteCollectionSize;
        this.texture = texture;
        this.anchor = anchor;

        if (spriteCollection != null) Destroy(spriteCollection.gameObject);
        GameObject go = new GameObject("tk2dSpriteFromTexture - " + texture.name);
        go.transform.parent = transform;
        spriteCollection = go.AddComponent<tk2dSpriteCollectionData>();
        spriteCollection.spriteCollectionName = texture.name;
        // The definition holds only a name, and spriteCollectionSize and anchor are stored but
        // unused; tk2d builds the sprite's geometry and anchor from them.
        spriteCollection.spriteDefinitions = new[] { new tk2dSpriteDefinition { name = texture.name } };

        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite == null) sprite = gameObject.AddComponent<tk2dSprite>();
        sprite.SetSprite(spriteCollection, 0);
    }
}
