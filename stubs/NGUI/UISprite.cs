// Stand-in for the NGUI plugin: UISprite, a widget showing a named sprite of an atlas; it holds
// the atlas and the sprite name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    /// <summary>The atlas entry of the current sprite, or null.</summary>
    public UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }

    /// <summary>Simple and filled sprites take the size of their atlas entry, as NGUI does.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (type != Type.Simple && type != Type.Filled) return;
        UISpriteData sp = GetAtlasSprite();
        if (sp == null) return;
        int w = sp.width;
        int h = sp.height;
        if ((w & 1) == 1) ++w;
        if ((h & 1) == 1) ++h;
        width = w;
        height = h;
    }
}
