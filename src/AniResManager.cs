/*
 * Caches bundle-loaded animations, atlases, textures and text assets by loader name, and counts
 * their uses so that idle ones can be unloaded. Every getter goes through GetAssets. If the entry
 * is loaded, GetAssets raises its count and returns it. If the entry is still loading, it queues
 * the caller's callback. Otherwise it creates an entry and starts an async load, but only when
 * memory allows or the asset is a hero asset. The load's completion fills the entry and fires its
 * callbacks. Update reloads entries re-queued by reset, one at a time, and disposeRes unloads
 * entries whose count has stayed at zero long enough.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AniResManager : ManagerTemplate<AniResManager>, PrireLin.Interfaces.ITickObject
{
    /// <summary>
    /// Zero means no load is pending, because it is cleared when a load completes, when a version
    /// config is missing, and on reset.
    /// </summary>
    private long lastLoadTime = 0; //最后一次加载时间,
    /// <summary>
    /// Counts entries unloaded by disposeRes; the loop stops once this reaches unloadMaxCount.
    /// </summary>
    private int uloadCount = 0;

    /// <summary>
    /// The first texture stored under a name is kept, and null textures are ignored.
    /// </summary>
    private Dictionary<string, Texture> textureResDict = new Dictionary<string, Texture>();
    /// <summary>
    /// One entry per loader name, added when its load starts; an entry whose mainResource is null
    /// is still loading.
    /// </summary>
    private Dictionary<string, AnimationResData> resPathDict = new Dictionary<string, AnimationResData>();
    /// <summary>
    /// Entries waiting for Update to reload them; only reset adds to this list.
    /// </summary>
    private List<AnimationResData> loadPathQueue = new List<AnimationResData>();
    /// <summary>
    /// Keys are collected here and removed after the loop, because removing from a Dictionary while
    /// enumerating it throws.
    /// </summary>
    private List<string> removeKeyList = new List<string>();

    private int unloadResIndex = 0;
    private int unloadResIndexInteval = 100;
    /// <summary>
    /// Number of seconds an entry's count must stay at zero before disposeRes may unload it.
    /// </summary>
    private int unloadOverTime = 10;
    private int unloadMaxCount = 5;

    public AniResManager()
    {
    }

    protected override void OnInit()
    {
        this.SetDisposeOrder(101);
        // Registers the singleton with the engine's tick objects; OnDispose removes it again.
        PrireLin.ZALMERIOBaseEngine.AddTickObject(ManagerTemplate<AniResManager>.instance);
    }

    protected override void OnDispose()
    {
        PrireLin.ZALMERIOBaseEngine.RemoveTickObject(ManagerTemplate<AniResManager>.instance);
        // Passing true unloads every bundle and empties the cache.
        this.reset(true);
    }

    /// <summary>
    /// An entry is unloaded only if all of these hold: it has finished its first load, its key is
    /// not the excluded one, and its type is not skill, buff or npc. Its count must also be zero
    /// and must have stayed at zero for unloadOverTime seconds. For example, if the count fell to
    /// zero at server second 1000, the entry qualifies from second 1010. Hero assets report a count
    /// of 100, so they never qualify.
    /// </summary>
    public void disposeRes()
    {
        long curServerTimeSec = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        foreach (KeyValuePair<string, AnimationResData> resEntry in this.resPathDict)
        {
            if (!resEntry.Value.IsFirstLoad && resEntry.Key != "s_0000")
            {
                if (resEntry.Value.aniType != AnimationResData.AniType.skill && resEntry.Value.aniType != AnimationResData.AniType.buff && resEntry.Value.aniType != AnimationResData.AniType.npc && resEntry.Value.RequireCout <= 0 && resEntry.Value.LastRefZeroTime != 0L && curServerTimeSec - resEntry.Value.LastRefZeroTime >= this.unloadOverTime)
                {
                    PrireLin.Loader.AssetsLoader.Unload(resEntry.Value.loaderName, true);
                    resEntry.Value.Clean();
                    this.removeKeyList.Add(resEntry.Key);
                    this.uloadCount++;
                    if (this.uloadCount >= this.unloadMaxCount)
                    {
                        break;
                    }
                }
            }
        }
        // The removal happens here and not inside the foreach, which would throw.
        for (int i = 0; i < this.removeKeyList.Count; i++)
        {
            this.resPathDict.Remove(this.removeKeyList[i]);
        }
        this.removeKeyList.Clear();
    }

    /// <summary>
    /// Unloads the bundle even when the key has no cache entry; the entry, if present, is then
    /// cleaned and dropped.
    /// </summary>
    public void unloadAsserts(string key)
    {
        PrireLin.Loader.AssetsLoader.Unload(key, true);
        if (ManagerTemplate<AniResManager>.instance.resPathDict.ContainsKey(key))
        {
            JZLog.Log("remove key:" + key + "," + ManagerTemplate<AniResManager>.instance.resPathDict[key].aniType, string.Empty);
            ManagerTemplate<AniResManager>.instance.resPathDict[key].Clean();
            ManagerTemplate<AniResManager>.instance.resPathDict.Remove(key);
        }
    }


    /// <summary>
    /// Loads the first queued entry whose count is above 3, or else the head of the queue. For
    /// example, a queue of [a with count 1, b with count 5] loads b first. Hero assets report 100,
    /// so they always go ahead of the others.
    /// </summary>
    public void Update()
    {
        if (this.loadPathQueue.Count == 0)
        {
            return;
        }
        // A load starts when the last one has finished (which zeroes lastLoadTime) or when more
        // than five seconds have passed since it began.
        if (this.lastLoadTime == 0L || ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - this.lastLoadTime > 5L)
        {
            int index = 0;
            for (int i = 0; i < this.loadPathQueue.Count; i++)
            {
                AnimationResData animationResData = this.loadPathQueue[i];
                if (animationResData.RequireCout > 3)
                {
                    index = i;
                    break;
                }
            }
            this.LoadAsset(this.loadPathQueue[index]);
            this.loadPathQueue.RemoveAt(index);
        }
    }

    /// <summary>
    /// Starts an async bundle load. When it completes, fetches the main object and hands it to the
    /// cache entry. Stamping lastLoadTime here holds back Update's queue until this load finishes.
    /// </summary>
    private void LoadAsset(AnimationResData assetData)
    {
        this.lastLoadTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        PrireLin.Loader.AssetsLoader assetsLoader;
        if (PrireLin.Managers.VersionManager.instance.versionConfig.ContainsKey(assetData.loaderName))
        {
            PrireLin.Managers.Helper.VersionVO vo = PrireLin.Managers.VersionManager.instance.versionConfig[assetData.loaderName];
            vo.isAssetsBundle = true;
            assetsLoader = PrireLin.Loader.AssetsLoader.Load(vo, delegate (PrireLin.Loader.AssetsLoader ld)
            {
                // Texture and npc bundles store their main object under the loader name itself;
                // every other type appends a suffix. For example, a weapon loader "w_12" reads
                // "w_12_animation".
                string text = (assetData.aniType != AnimationResData.AniType.texture && assetData.aniType != AnimationResData.AniType.npc) ? "_animation" : string.Empty;
                PrireLin.Loader.AssetsLoader.Get(vo.id).GetObjectAsync(assetData.loaderName + text, delegate (UnityEngine.Object obj)
                {
                    // The entry may have been unloaded or reset while the load was in flight; in
                    // that case the loaded object is dropped.
                    if (this.resPathDict.ContainsKey(assetData.loaderName))
                    {
                        AnimationResData animationResData = this.resPathDict[assetData.loaderName];
                        animationResData.IsFirstLoad = false;
                        animationResData.mainResource = obj;
                        // Zeroing lastLoadTime lets Update start the next queued load on the
                        // following tick.
                        this.lastLoadTime = 0L;
                        this.resPathDict[assetData.loaderName].loader = ld;
                        animationResData.LoadComp();
                    }
                });
            }, null, false);
            // Stores the loader right away, so that reset sees a non-null loader and checks
            // isLoadComplete while the load is still running.
            if (this.resPathDict.ContainsKey(assetData.loaderName))
            {
                this.resPathDict[assetData.loaderName].loader = assetsLoader;
            }
        }
        else
        {
            // The load never starts, so the queue is released at once. The entry stays with a null
            // mainResource.
            this.lastLoadTime = 0L;
            JZLog.LogError("AniResManager load asset not found version config:  " + assetData.loaderName, string.Empty);
            ErrorLogManager.instance.SendErrorLog("AniResManager load asset not found version config:  " + assetData.loaderName);
        }
    }

    /// <summary>
    /// Returns null while the bundle loads; callBack fires when it is ready, and the caller should
    /// ask again then. For npc animations, the two shared collections are tried in order, and
    /// callBack is registered with each one that is still loading.
    /// </summary>
    public tk2dSpriteAnimation GetAssetAnimation(string loaderID, AnimationResData.AniType aniType, Action callBack = null, string resName = "")
    {
        if (string.IsNullOrEmpty(resName))
        {
            resName = loaderID + "_animation";
        }
        else
        {
            resName = resName + "_animation";
        }
        if (aniType == AnimationResData.AniType.npc)
        {
            tk2dSpriteAnimation result = null;
            UnityEngine.Object assets = this.GetAssets("bgnpc_collection", resName, aniType, callBack);
            if (assets != null)
            {
                result = (assets as GameObject).GetComponent<tk2dSpriteAnimation>();
            }
            if (result != null)
            {
                return result;
            }
            UnityEngine.Object assets2 = this.GetAssets("bgnpc_collection_2", resName, aniType, callBack);
            if (assets2 != null)
            {
                result = (assets2 as GameObject).GetComponent<tk2dSpriteAnimation>();
            }
            return result;
        }
        UnityEngine.Object assets3 = this.GetAssets(loaderID, resName, aniType, callBack);
        if (assets3 != null)
        {
            return (assets3 as GameObject).GetComponent<tk2dSpriteAnimation>();
        }
        return null;
    }

    /// <summary>
    /// An empty loaderID or "0" means there is no asset. Each non-null return has raised the
    /// entry's count, so the caller should match it with a later reduceCount.
    /// </summary>
    private UnityEngine.Object GetAssets(string loaderID, string resName, AnimationResData.AniType aniType, Action callBack = null)
    {
        if (string.IsNullOrEmpty(loaderID) || loaderID == "0")
        {
            return null;
        }

        if (resPathDict.ContainsKey(loaderID))
        {
            if (this.resPathDict[loaderID] != null && this.resPathDict[loaderID].mainResource != null)
            {
                this.resPathDict[loaderID].require();
                return this.resPathDict[loaderID].GetResource(resName);
            }
            // Callbacks are deduplicated, so repeated requests made during the same load fire only
            // once.
            this.resPathDict[loaderID].AddLoadCompCallBack(callBack);
            return null;
        }
        // When memory is short and the asset is not a hero asset, nothing is created and callBack
        // is not registered, so it will never fire for this request.
        if (MemoryWathcher.isEngoughMemory() || this.IsHeroAssets(loaderID))
        {
            AnimationResData assetData = AnimationResData.Create(loaderID, aniType);
            assetData.IsFirstLoad = true;
            this.resPathDict.Add(loaderID, assetData);
            this.resPathDict[loaderID].AddLoadCompCallBack(callBack);
            this.LoadAsset(assetData);
        }
        return null;
    }

    /// <summary>
    /// Same test as AnimationResData.IsHeroAssets, but taken by name before any entry exists.
    /// </summary>
    private bool IsHeroAssets(string loaderName)
    {
        return ManagerTemplate<SkillManager>.instance.SkillEffectAsset.ContainsKey(loaderName) || PlayerManager.IsHeroAssets(loaderName) || loaderName == ResConfig.FUNCTION_LOADER_NAME || loaderName == ResConfig.ITEM_LOADER_NAME;
    }

    /// <summary>
    /// Lets a caller that goes away mid-load stop its callback from firing.
    /// </summary>
    public void RemoveLoadCompCallBack(string aniResID, Action OnResLoadComp)
    {
        if (aniResID == null)
        {
            return;
        }
        if (this.resPathDict.ContainsKey(aniResID))
        {
            this.resPathDict[aniResID].RemoveLoadCallBack(OnResLoadComp);
        }
    }

    public void AddTextureCache(string assetName, Texture textureObj)
    {
        if (!this.textureResDict.ContainsKey(assetName) && textureObj != null)
        {
            this.textureResDict[assetName] = textureObj;
        }
    }

    public void SetItemIconWithColor(UISprite spIcon, string spriteName, Color spColor)
    {
        this.SetIcon(spIcon, ResConfig.ITEM_LOADER_NAME, "AtlasPackItemIcon", spriteName, spColor);
    }

    public void SetFunctionIconWithColor(UISprite funcIcon, string funcIconName, Color spColor)
    {
        this.SetIcon(funcIcon, ResConfig.FUNCTION_LOADER_NAME, "FunctionIcon", funcIconName, spColor);
    }

    /// <summary>
    /// hasBg chooses between the item loader and atlas with a background and those without one.
    /// MakePixelPerfect then resizes the sprite to its native size.
    /// </summary>
    public void SetItemIcon(UISprite spIcon, string spriteName, bool hasBg = true)
    {
        this.SetIcon(spIcon, (!hasBg) ? ResConfig.ITEM_LOADER_NAME_NoBG : ResConfig.ITEM_LOADER_NAME, (!hasBg) ? "AtlasPackItemIconNoBG" : "AtlasPackItemIcon", spriteName, Color.white);
        spIcon.MakePixelPerfect();
    }

    public void SetFunctionIcon(UISprite funcIcon, string funcIconName)
    {
        this.SetIcon(funcIcon, ResConfig.FUNCTION_LOADER_NAME, "FunctionIcon", funcIconName, Color.white);
    }

    /// <summary>
    /// If no bundle loader is registered under loaderName, the sprite falls back to an atlas from
    /// Resources. Item loaders map to their own atlases, and any other loader gets the function
    /// atlas. Otherwise a SpriteAtlasLoader component, added on first use, takes over. Exceptions
    /// are reported and not rethrown.
    /// </summary>
    public void SetIcon(UISprite spIcon, string loaderName, string atlasName, string iconName, Color spColor)
    {
        try
        {
            if (PrireLin.Loader.AssetsLoader.Get(loaderName) == null)
            {
                if (loaderName == ResConfig.ITEM_LOADER_NAME)
                {
                    spIcon.atlas = (Resources.Load(ResConfig.ITEM_ATLAS, typeof(UIAtlas)) as UIAtlas);
                }
                else if (loaderName == ResConfig.ITEM_LOADER_NAME_NoBG)
                {
                    spIcon.atlas = (Resources.Load(ResConfig.ITEM_ATLAS_NOBG, typeof(UIAtlas)) as UIAtlas);
                }
                else
                {
                    spIcon.atlas = (Resources.Load(ResConfig.FUNCTION_ATLAS, typeof(UIAtlas)) as UIAtlas);
                }
                spIcon.spriteName = iconName;
                spIcon.color = spColor;
            }
            else
            {
                if (spIcon.GetComponent<SpriteAtlasLoader>() == null)
                {
                    spIcon.gameObject.AddComponent<SpriteAtlasLoader>();
                }
                spIcon.GetComponent<SpriteAtlasLoader>().SetAsset(loaderName, atlasName, iconName, spColor);
            }
        }
        catch (Exception e)
        {
            HttpUtil.ReportError("AniResManager SetIcon: " + e.Message);
        }

    }

    public UIAtlas GetSpriteAtlasAsset(string loadName, string assetName, Action callBack)
    {
        // The texture type makes LoadAsset fetch the object named exactly after the loader, and it
        // also leaves the entry open to unloading by disposeRes.
        UnityEngine.Object assets = this.GetAssets(loadName, assetName, AnimationResData.AniType.texture, callBack);
        if (assets == null)
        {
            return null;
        }
        return (assets as GameObject).GetComponent<UIAtlas>();
    }

    public Texture GetTexture(string loaderName, string assetName, Action callBack)
    {
        UnityEngine.Object assets = this.GetAssets(loaderName, assetName, AnimationResData.AniType.texture, callBack);
        return assets as Texture;
    }

    public TextAsset GetTextAsset(string loaderName, string assetName, Action callBack)
    {
        UnityEngine.Object assets = this.GetAssets(loaderName, assetName, AnimationResData.AniType.texture, callBack);
        return assets as TextAsset;
    }

    /// <summary>
    /// With IsCleanAll set, every entry is cleaned, unloaded and removed. Otherwise, entries
    /// without a loader are re-queued with a count of 1 if they are hero, npc or skill entries, and
    /// dropped without unloading if not. Hero, npc and skill entries that have a loader are kept,
    /// and their count is reset to 1 once loaded. All other entries are cleaned and unloaded.
    /// </summary>
    public void reset(bool IsCleanAll = false)
    {
        this.loadPathQueue.Clear();
        List<string> list = new List<string>();
        foreach (string text in this.resPathDict.Keys)
        {
            if (IsCleanAll)
            {
                this.resPathDict[text].Clean();
                // Clean leaves loaderName intact, so the name is still valid here.
                PrireLin.Loader.AssetsLoader.Unload(this.resPathDict[text].loaderName, true);
                list.Add(text);
            }
            else if (this.resPathDict[text].loader == null)
            {
                if (this.resPathDict[text].IsHeroAssets() || this.resPathDict[text].isNpcAssets() || this.resPathDict[text].isSkillAssets())
                {
                    this.resPathDict[text].resetRequireCount();
                    this.resPathDict[text].require();
                    this.loadPathQueue.Add(this.resPathDict[text]);
                }
                else
                {
                    list.Add(text);
                }
            }
            else if (this.resPathDict[text].IsHeroAssets() || this.resPathDict[text].isNpcAssets() || this.resPathDict[text].isSkillAssets())
            {
                if (this.resPathDict[text].loader.isLoadComplete)
                {
                    this.resPathDict[text].resetRequireCount();
                    this.resPathDict[text].require();
                }
            }
            else
            {
                this.resPathDict[text].Clean();
                PrireLin.Loader.AssetsLoader.Unload(this.resPathDict[text].loaderName, true);
                list.Add(text);
            }
        }
        foreach (string key in list)
        {
            this.resPathDict.Remove(key);
        }
        // Lets Update start a re-queued load on the next tick.
        this.lastLoadTime = 0L;
    }

    /// <summary>
    /// Drops the entry without calling Clean, so any callbacks still waiting on it will never fire.
    /// </summary>
    public void Unload(string assetID, bool unloadStatus = false)
    {
        this.resPathDict.Remove(assetID);
        PrireLin.Loader.AssetsLoader.Unload(assetID, unloadStatus);
    }

    /// <summary>
    /// Counterpart to the count increment done in GetAssets; unknown or empty IDs are ignored.
    /// </summary>
    public void reduceCount(string assetID)
    {
        if (string.IsNullOrEmpty(assetID))
        {
            return;
        }
        if (this.resPathDict.ContainsKey(assetID))
        {
            this.resPathDict[assetID].reduceRequireCount();
        }
    }
}
