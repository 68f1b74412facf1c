/*
 * Loads named asset bundles one at a time across all instances. Assigning AssetName looks up the
 * bundle's version entry. If no load is running it starts AssetsLoader.Load; otherwise the
 * instance waits in a static queue. The completion callback runs LoadCompCallBack, clears the
 * shared busy flag and calls StartLoad on the next queued instance, which re-runs the setter with
 * that instance's stored name. Clean unloads this instance's bundle and drops its loader
 * reference.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using PrireLin.Loader;
using PrireLin;

/// <summary>
/// AB1Asset 加载类
/// </summary>
public class AssetCacheLoader : MonoBehaviour{
    protected string assetName;

    public AssetsLoader loader;

    /// <summary>
    /// 所需asset的名称，加载asset的话将资源的名称赋值给该变量
    /// </summary>
    public string AssetName
    {
        get
        {
            return assetName;
        }
        set {
            assetName = value;

            // The key is the prefix, an underscore, then the name. A name with no entry is only
            // logged: nothing loads and nothing is queued.
            if (VersionManager.instance.versionConfig.ContainsKey(GameConfig.ASSET_PATH_PREFIX + "_" + value))
            {

                // isLoading is static, so one load in flight blocks every instance. assetName is
                // already stored above, so a queued instance can resume with it later.
                if (!isLoading)
                {
                    isLoading = true;
                    //当前是否有资源正在异步加载
                    VersionVO vo = VersionManager.instance.versionConfig[GameConfig.ASSET_PATH_PREFIX + "_" + value];
                    vo.isAssetsBundle = true;
                    loader = AssetsLoader.Load(
                        vo
                              , (AssetsLoader ld) =>
                              {
                                  if (LoadCompCallBack != null)
                                  {
                                      LoadCompCallBack();
                                  }
                                  // The flag is cleared after the user callback and before the
                                  // dequeue, so the next instance's StartLoad starts a load
                                  // instead of queuing itself again.
                                  isLoading = false;

                                  //下一个加载
                                  if (loadAssetReqList.Count > 0)
                                  {
                                      loadAssetReqList.Dequeue().StartLoad();
                                  }
                              }, null, false);
                }
                else
                {
                    loadAssetReqList.Enqueue(this);
                }
            }
            else {
                JZLog.LogError("CacheLoader  not found Asset with name!!!! : " + GameConfig.ASSET_PATH_PREFIX + "_" + value, string.Empty);
            }
        }
    }

    //加载完成回调，WWW已加载
    public Action LoadCompCallBack;

    /// <summary>
    /// 请求列表用于等待加载
    /// </summary>
    private static System.Collections.Generic.Queue<AssetCacheLoader> loadAssetReqList = new System.Collections.Generic.Queue<AssetCacheLoader>();

    /// <summary>
    /// 正在加载  标志
    /// </summary>
    private static bool isLoading = false;

    public void StartLoad()
    {
        // Reassigns the stored name only to re-run the setter, which is how a queued request
        // resumes.
        AssetName = assetName;
    }

    /// <summary>
    /// 缓存清理，一般在场景切换时，调用此方法清理
    /// 1.AB1中保存的静态Asset,可以通过参数标志是否全部清理，默认的话只清理没有被使用的资源
    /// 2.清理实例化指针（释放对象）
    /// </summary>
    public void Clean(bool IsClearAll = false)
    {
        //清理loader
        if (loader != null)
        {
            // Runs only when this instance has started a load. The id comes from the VersionVO
            // used at load time.
            AssetsLoader.Unload(loader.versionVO.id, IsClearAll);
        }

        //释放实例化对象指针
        loader = null;
    }
}
