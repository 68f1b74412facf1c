/*
 * Shows a sprite from an atlas that AniResManager may load asynchronously. SetAsset stores the
 * names and colour and asks for the atlas with LoadDataComplete as callback, calling it directly
 * when the atlas is already there. LoadDataComplete then applies the atlas, sprite name and
 * colour.
 */
using UnityEngine;
using PrireLin.Managers;

[RequireComponent(typeof(UISprite))]
[RequireComponent(typeof(AssetCacheLoader))]
public class SpriteAtlasLoader : MonoBehaviour
{
    public string atlasName = string.Empty;
    public string spriteName = string.Empty;
    public Color spriteColor = Color.white;
    private UISprite spriteComponent;
    private string loaderName;
    protected void LoadDataComplete()
    {
        // A destroyed Unity object compares equal to null, so a late callback returns here.
        if (this == null)
        {
            return;
        }
        spriteComponent = GetComponent<UISprite>();
        if (spriteComponent == null)
        {
            return;
        }

        UIAtlas atlas = AniResManager.instance.GetSpriteAtlasAsset(loaderName, atlasName, null);

        if (atlas != null)
        {
            spriteComponent.atlas = atlas;
            spriteComponent.spriteName = spriteName;
            spriteComponent.color = spriteColor;
        }
    }

    public void SetColor(Color c)
    {
        // The colour is kept so that a later load applies it too.
        spriteColor = c;
        if (spriteComponent != null)
        {
            spriteComponent.color = c;
        }
    }

    void OnDisable()
    {
        // The callback is removed by atlasName so that a disabled object is not called when the
        // load ends.
        AniResManager.instance.RemoveLoadCompCallBack(atlasName, LoadDataComplete);
    }

    void OnDestroy()
    {
        AniResManager.instance.RemoveLoadCompCallBack(atlasName, LoadDataComplete);
    }

    public void SetAsset(string lName, string aName, string sName)
    {
        SetAsset(lName, aName, sName, Color.white);
    }

    public void SetAsset(string lName, string aName, string sName, Color sColor)
    {
        loaderName = lName;
        atlasName = aName;
        spriteName = sName;
        SetColor(sColor);
        UIAtlas atlas = AniResManager.instance.GetSpriteAtlasAsset(loaderName, atlasName, LoadDataComplete);
        if (atlas != null)
        {
            LoadDataComplete();
        }
    }
}
