// Stand-in for the NGUI plugin: UITexture, a widget showing a texture; it holds the texture and
// shader.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] private Texture mTexture;
    [SerializeField] private Shader mShader;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    public Shader shader { get { return mShader; } set { mShader = value; } }

    /// <summary>Simple and filled textures take the texture's size, as NGUI does.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (type != Type.Simple && type != Type.Filled) return;
        if (mTexture == null) return;
        int w = mTexture.width;
        int h = mTexture.height;
        if ((w & 1) == 1) ++w;
        if ((h & 1) == 1) ++h;
        width = w;
        height = h;
    }
}
