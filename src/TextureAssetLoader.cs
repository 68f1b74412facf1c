/*
 * Puts a texture managed by AniResManager on the object's UITexture. SetAsset switches to a new
 * asset by dropping the old reference and callback, clearing the texture and requesting the new
 * one. LoadDataComplete applies the texture when it is ready, either immediately or via callback.
 * Successful loads are counted per asset in the static textureRefCount, while reductions are
 * reported to AniResManager.
 */
using UnityEngine;
using PrireLin.Managers;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(AssetCacheLoader))]
[RequireComponent(typeof(UITexture))]
public class TextureAssetLoader : MonoBehaviour
{
	private UITexture mUITexture;
    public string assetID;
    public bool autoResize = false;
    private Action callballDelege;
    private bool _loadSuccess = false;
    private Texture loaderTexture;
    public static List<TextureAssetLoader> allTextureLoaders = new List<TextureAssetLoader>();
    /// <summary>
    /// Keyed by asset ID and incremented by each successful LoadDataComplete.
    /// </summary>
    public static Dictionary<string, int> textureRefCount = new Dictionary<string, int>();
    void Awake()
    {
    }

    void OnDestroy()
    {
        AniResManager.instance.RemoveLoadCompCallBack(assetID, LoadDataComplete);
        reduceTextureRefCount();
    }
    void OnEnable()
    {
    }

    void OnDisable()
    {
        
    }

    void Unload()
    {
        Pool.instance.CleanTexture(GetTexture());
        AniResManager.instance.Unload(assetID);
        
    }

    private void addTextureRefCount()
    {
        if (textureRefCount.ContainsKey(assetID))
        {
            textureRefCount[assetID]++;
        }
        else
        {
            textureRefCount.Add(assetID, 1);
        }
    }

    private void reduceTextureRefCount()
    {
        AniResManager.instance.reduceCount(assetID);
    }

    public void Reload()
    {
        loaderTexture = AniResManager.instance.GetTexture(assetID, assetID, LoadDataComplete);
        if (loaderTexture != null)
        {
            LoadDataComplete();
        }
    }

    public UITexture GetTexture()
    {
        // Finds or adds the UITexture on first use and caches it.
        if (mUITexture == null)
        {
            mUITexture = this.gameObject.GetComponent<UITexture>();
        }
        if (mUITexture == null)
        {
            mUITexture = this.gameObject.AddComponent<UITexture>();
        }
        return mUITexture;
    }


    public void SetAsset(string assetName, Action callballDelege = null)
    {
        this.callballDelege = callballDelege;
        // Requesting the current asset again only runs the callback, without reloading or
        // recounting.
        if (assetID == assetName)
        {
            notifyCallback();
            return;
        }
        reduceTextureRefCount();
        AniResManager.instance.RemoveLoadCompCallBack(this.assetID, LoadDataComplete);
        assetID = assetName;
        loaderTexture = null;
        // Clearing first keeps the old image from showing while the new one loads.
        SetTexture(null);
        loaderTexture = AniResManager.instance.GetTexture(assetName, assetName, LoadDataComplete);
        if (loaderTexture != null)
        {
            LoadDataComplete();
        }
    }

    public void SetTexture(Texture tex)
    {
        GetTexture().mainTexture = tex;
    }

    void LoadDataComplete()
    {
        // The callback runs before the texture is applied, and it also runs when no texture was
        // found.
        notifyCallback();
        if (loaderTexture ==null)
        {
            // On the asynchronous path, the texture is fetched again with no callback, now that it
            // is loaded.
            loaderTexture = AniResManager.instance.GetTexture(assetID, assetID, null);
        }
        if (loaderTexture != null)
        {
            addTextureRefCount();
            SetTexture(loaderTexture);
            _loadSuccess = true;

            if (autoResize)
            {
                // autoResize sizes the widget to the texture's pixel width and height.
                GetTexture().SetDimensions(mUITexture.mainTexture.width, mUITexture.mainTexture.height);
            }
        }
    }

    void notifyCallback()
    {
        if (callballDelege != null)
        {
            callballDelege();
        }
    }
}
