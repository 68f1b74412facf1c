/*
 * Holds one cache entry per bundle loader: the loader, the main object, sub-objects found by name,
 * a use count and the server time it last reached zero, plus callbacks waiting for the load.
 * AniResManager creates entries with Create and raises or lowers the count around each use. It
 * calls LoadComp when the main object arrives, and reads RequireCout and LastRefZeroTime to decide
 * when to unload. Clean empties an entry just before it is discarded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationResData
{
    public PrireLin.Loader.AssetsLoader loader;

    public UnityEngine.Object mainResource;

    public string loaderName;

    public AnimationResData.AniType aniType;

    private int requireCount;

    /// <summary>
    /// Zero means the count has not dropped to zero since the last require, or has never dropped.
    /// </summary>
    private long lastRefZeroTime;

    /// <summary>
    /// True from creation until the manager's load completion clears it; while true, disposeRes
    /// skips the entry.
    /// </summary>
    private bool isFirstLoad;

    private List<Action> loadCompCallbackList = new List<Action>();
    public Dictionary<string, UnityEngine.Object> resDict = new Dictionary<string, UnityEngine.Object>();

    public enum AniType
    {
        none,
        texture,
        clothes,
        weapon,
        wing,
        ride,
        monster,
        merce,
        npc,
        escort,
        skill,
        buff
    }

    public bool IsFirstLoad
    {
        get
        {
            return this.isFirstLoad;
        }
        set
        {
            this.isFirstLoad = value;
        }
    }

    /// <summary>
    /// Clearing the zero time cancels any pending unload countdown.
    /// </summary>
    public void require()
    {
        this.requireCount++;
        this.lastRefZeroTime = 0L;
    }

    private void setLastRefZeroTime()
    {
        this.lastRefZeroTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
    }

    public void resetRequireCount()
    {
        this.requireCount = 0;
    }

    /// <summary>
    /// Only the step from 1 to 0 stamps the time; further calls at zero keep the first stamp. For
    /// example, with a count of 2, the second call stamps the time and a third changes nothing.
    /// </summary>
    public void reduceRequireCount()
    {
        if (this.requireCount > 0)
        {
            this.requireCount--;
            if (this.requireCount == 0)
            {
                this.setLastRefZeroTime();
            }
        }
        else
        {
            this.requireCount = 0;
        }
    }

    public void AddLoadCompCallBack(Action callBack)
    {
        // Duplicates are detected by delegate equality; a null callback can be stored once and is
        // logged by LoadComp.
        if (!this.loadCompCallbackList.Contains(callBack)) this.loadCompCallbackList.Add(callBack);
    }

    public void RemoveLoadCallBack(Action callBack)
    {
        this.loadCompCallbackList.Remove(callBack);
    }

    /// <summary>
    /// Each callback runs once and the list is then emptied. A callback must not add to or remove
    /// from this entry's list, since changing a List during foreach throws.
    /// </summary>
    public void LoadComp()
    {
        foreach (Action action in this.loadCompCallbackList)
        {
            if (action != null)
            {
                action();
            }
            else
            {
                JZLog.LogError("-------AnimationResData-----loadcomp-----action null-----!!!!!", string.Empty);
            }
        }
        this.loadCompCallbackList.Clear();
    }

    public bool IsHeroAssets()
    {
        return ManagerTemplate<SkillManager>.instance.SkillEffectAsset.ContainsKey(this.loaderName) || PlayerManager.IsHeroAssets(this.loaderName) || this.loaderName == ResConfig.FUNCTION_LOADER_NAME || this.loaderName == ResConfig.ITEM_LOADER_NAME;
    }

    public bool isNpcAssets()
    {
        return this.aniType == AnimationResData.AniType.npc;
    }

    public bool isSkillAssets()
    {
        return this.aniType == AnimationResData.AniType.skill;
    }

    /// <summary>
    /// After this, the callback list is null, so AddLoadCompCallBack or LoadComp on this entry
    /// would throw; the entry is meant to be discarded.
    /// </summary>
    public void Clean()
    {
        this.resDict.Clear();
        this.loadCompCallbackList.Clear();
        this.loadCompCallbackList = null;
        this.mainResource = null;
        this.loader = null;
        this.requireCount = 0;
        this.lastRefZeroTime = 0L;
    }

    public static AnimationResData Create(string assetID, AnimationResData.AniType aniType)
    {
        return new AnimationResData
        {
            loaderName = assetID,
            aniType = aniType
        };
    }

    /// <summary>
    /// Looks in three places in order: the name cache, the main object by its name, then the
    /// bundle. A null result from the bundle is cached too. If the bundle lookup throws, the error
    /// is logged and null is returned without caching.
    /// </summary>
    public UnityEngine.Object GetResource(string resName)
    {
        if (this.resDict.ContainsKey(resName))
        {
            return this.resDict[resName];
        }
        if (this.mainResource != null)
        {
            if (this.mainResource.name == resName)
            {
                this.resDict.Add(resName, this.mainResource);
                return this.mainResource;
            }
            if (this.loader != null && this.loader.bundle != null)
            {
                UnityEngine.Object @object = null;
                try
                {
                    @object = this.loader.GetAsset(resName, typeof(UnityEngine.Object));
                    this.resDict.Add(resName, @object);
                }
                catch (Exception e)
                {
                    ErrorLogManager.instance.SendErrorLog("AniResManager GetResource: " + e.Message);
                }
                return @object;
            }
        }
        return null;
    }

    /// <summary>
    /// Hero assets report a fixed 100. This keeps them from ever counting as idle, and puts them
    /// ahead in Update's reload queue.
    /// </summary>
    public int RequireCout
    {
        get
        {
            if (PlayerManager.IsHeroAssets(this.loaderName))
            {
                return 100;
            }
            return this.requireCount;
        }
    }

    public long LastRefZeroTime
    {
        get
        {
            return this.lastRefZeroTime;
        }
    }
}
