/*
 * Preloads a fixed list of resource paths when the component wakes. Each path gets its own
 * coroutine that loads the asset and caches it in a static dictionary keyed by path. Load returns
 * the cached asset, or falls back to a blocking Resources.Load for paths that are not cached.
 * PayParam is a separate plain data class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResourceLoadPool : MonoBehaviour {

    /// <summary>
    /// Static, so every ResourceLoadPool instance, including the one Instance returns, reads the
    /// same cache, whichever component filled it.
    /// </summary>
    static Dictionary<string, Object> loadPool = new Dictionary<string, Object>();

    static ResourceLoadPool _instance = new ResourceLoadPool();
    void Awake()
    {
        init();
    }
    public static ResourceLoadPool Instance
    {
        get
        {
            return _instance;
        }
    }
	// Use this for initialization
	public void init () {
        // Each path starts its own coroutine, so the loads overlap and finish in no set order.
        StartCoroutine(getPrefabSync(ResConfig.MAP_PLAYER_VIEW));
        StartCoroutine(getPrefabSync(ResConfig.MAP_MONSTER_VIEW));
        StartCoroutine(getPrefabSync(ResConfig.MAP_TILE_VIEW));
        StartCoroutine(getPrefabSync(ResConfig.PLAYER_OTHER_PART));
        StartCoroutine(getPrefabSync(ResConfig.PLAYER_BODY_PART));
        StartCoroutine(getPrefabSync(ResConfig.PLAYER_NAME));
        StartCoroutine(getPrefabSync(ResConfig.GUILD_NAME));
        StartCoroutine(getPrefabSync(ResConfig.HP_BAR));
        StartCoroutine(getPrefabSync(ResConfig.PLAYER_TITLE));
        StartCoroutine(getPrefabSync(ResConfig.PLAYER_TITLE_Sprite));
        StartCoroutine(getPrefabSync(ResConfig.PLAYER_PKHonore));
        StartCoroutine(getPrefabSync(ResConfig.MONSTER_HONOR_VIEW));
        StartCoroutine(getPrefabSync(ResConfig.MAP_PLAYER_VIEW_HITED));
        StartCoroutine(getPrefabSync(ResConfig.TARGET_EFFECT));
        StartCoroutine(getPrefabSync(ResConfig.UEFFECT_LAYER));
        StartCoroutine(getPrefabSync(ResConfig.FIGHT_MARK));
        StartCoroutine(getPrefabSync(ResConfig.STRENGTHEN_EFFECT));
        StartCoroutine(getPrefabSync(ResConfig.ESCORT_LETTER));

        StartCoroutine(getPrefabSync("UI/Prefab/Map/Item"));
        StartCoroutine(getPrefabSync("UI/Prefab/Map/StoneNpc"));

        StartCoroutine(getPrefabSync("UI/Prefab/Chat/Face"));
        StartCoroutine(getPrefabSync("UI/Prefab/Chat/ContentLabel"));

        //全屏技能特效
        StartCoroutine(getPrefabSync("UI/Prefab/SkillEffect/10050_3/10050_3"));
        StartCoroutine(getPrefabSync("UI/Prefab/SkillEffect/20050_3/20050_3"));
        StartCoroutine(getPrefabSync("UI/Prefab/SkillEffect/30050_3/30050_3"));
        
        // 技能特效
        StartCoroutine(getPrefabSync(ResConfig.MAP_SKILL_EFFECT));

        StartCoroutine(getPrefabSync("UI/Prefab/DailyActivity/DailyActivityPanel"));
        StartCoroutine(getPrefabSync("UI/Prefab/Dungeons/DungeonScenePlane"));
        StartCoroutine(getPrefabSync(ResConfig.HERO_ANI_DEFAULT));
        StartCoroutine(getPrefabSync("UI/Prefab/Dungeons/CrossChestPanel"));

    }

    /// <summary>
    /// A path that does not resolve gives a null asset, and that null is still cached under the
    /// path.
    /// </summary>
    IEnumerator getPrefabSync(string name)
    {
        ResourceRequest request = Resources.LoadAsync(name);
        // Yielding a bool pauses the coroutine for one frame, not until the request is done.
        yield return request.isDone;

        // Keeps the first asset stored for a path, so a second init never replaces it.
        if (!loadPool.ContainsKey(name))
        {
            loadPool.Add(name, request.asset);
        }
    }

    /// <summary>
    /// A cached null is returned as is, because ContainsKey is true; only absent paths reach the
    /// fallback.
    /// </summary>
    public Object Load(string name)
    {
        if (loadPool.ContainsKey(name))
        {
            return loadPool[name];
        }
        // Loads synchronously and does not add the result to the cache.
        return Resources.Load(name);
    }
}
/// <summary>
/// Data only, with no behavior of its own.
/// </summary>
public class PayParam
{
    public string g; //游戏代号

    public string p; //产品代号

    public long r;   //角色用户账号 

    public string rn;//角色名称

    public string un;//渠道帐号

    public int s;  //区服

    public int m;   //金额

    public int gt;  //用户等级

    public string gtn; //用户名称

    public int at;   //血亲等级

    public string imei; //iemi码

    public string device; //设备类型
    public string mac;
}
