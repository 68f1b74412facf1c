/*
 * Drives one combatant's sprite in the turn-based battle view. Init stores a PlayerAllInfo, fills
 * HP to its limit, and then does one of two things: for a hero it loads default clothes and
 * applies each outlook entry (clothes, weapon, wing, titles); for a monster it loads a single
 * animation by config ID. HP changes go through updateHP and SetHP, which keep curHP, fill the bar
 * and, at zero or below, hide the mage buff effect, switch the animation controller to the die
 * action and recycle effect-layer sprites. The mage buff effect object is created once and
 * afterwards only shown or hidden. Reset and FightOver return the view to a neutral state so a
 * pooled instance can be reused.
 */
using UnityEngine;
using PrireLin.Managers;
using PrireLin;
using Config;
using NetProtocol;
using System.Collections.Generic;


/// <summary>
/// 回合制玩家界面
/// </summary>
public class TurnBasedPlayerView : MonoBehaviour
{
    /// 动画部件
    public tk2dSprite body;     //角色身体
    public tk2dSprite weapon;   //武器
    public tk2dSprite wing;     //天翼
    public tk2dSprite shadow;   //影子
    public GameObject BEffectLayer;
    public GameObject UEffectLayer;

    public UILabel playerName;  //角色名称

    public UILabel guildName;   //帮派名称

    //头顶role称号组件
    public UISprite kingTitle;
    public UISprite rankTitle;
    public UISprite achiveTitle;

    /// 血量组件
    public UISlider hpBar;    //血量条

    /// 头顶UI组件
    public GameObject header;

    /// <summary>
    /// Set by Init. Its hp_lim is the denominator of the HP bar, and its career and sex choose the
    /// hero outlook resource paths.
    /// </summary>
    public PlayerAllInfo playerInfo;

    /// <summary>
    /// Maps title type to scene sprite name. It is rebuilt from scratch each time a TITLE outlook
    /// entry is applied, and UpdateTitleView reads only types 15 and 16 from it.
    /// </summary>
    private Dictionary<int, string> titleDict = new Dictionary<int, string>();//称号列表

    /// 玩家模型上head,body,weapon三组件的原始坐标
    private Vector3 HeaderOriginalPos;
    private Vector3 OriginalWingPos;
    private Vector3 OriginalPos;


    /// <summary>
    /// Created lazily for mages by CreateBuff and kept for the life of the view. ResetEffectLayer
    /// skips it, so clearing the effect layer never returns it to the pool.
    /// </summary>
    private GameObject BuffEffectOBJ;    //玩家职业buff的特效



    private AnimationFollow aniFollow;

    //VIP按钮
    private GameObject VIPView;
    private tk2dSpriteAnimator bodyAnimator;


    private List<GameObject> TitleViewList = new List<GameObject>();  //该玩家模型上称号的View

    /// <summary>
    /// Fetched in Awake from this GameObject. SetHP uses it to switch to the die action.
    /// </summary>
    private TurnBasedAniController AniControl;

    /// <summary>
    ///  玩家当前血量 根据这个血量显示玩家死亡动画，通过AniContorl 控制动作
    /// </summary>
    private long curHP;

    private void Awake()
    {
        HeaderOriginalPos = header.transform.localPosition;
        OriginalWingPos = wing.transform.localPosition;
        AniControl = GetComponent<TurnBasedAniController>();
        bodyAnimator = body.GetComponent<tk2dSpriteAnimator>();

    }



    void Fuck()
    {
        //变换所有子物体shader的RenderQueue,使它显示在foe地图遮罩上
        Transform[] trans = this.gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            _changeMaterial(trans[i].gameObject);
        }
    }

    /// <summary>
    /// Only objects with a renderer are touched. Reading renderer.material gives that renderer its
    /// own material instance, so the queue change does not affect shared materials.
    /// </summary>
    void _changeMaterial(GameObject obj)
    {
        if (obj.renderer != null)
        {
            obj.renderer.material.renderQueue = 3000;
        }

    }

    /// <summary>
    /// Each Init resets curHP to the full limit before anything else, so the bar starts full. For
    /// example, hp_lim 5000 gives curHP 5000 and a bar value of 1.
    /// </summary>
    public void Init(PlayerAllInfo info, bool isMonster = false, string monConfigID = "")
    {
        playerInfo = info;
        curHP = info.hp_lim;
        updateHP();
        UpdatePlayerName();

        if (!isMonster)
        {

            // Default clothes for this career and sex are loaded first, so the body has an
            // animation even when outlook_property is null or has no clothes entry. The folder is
            // chosen by sex, e.g. resID "s_x" under the male or female hero path plus "s_x/".
            string resID = "s_" + ManagerTemplate<ItemManager>.instance.getNewerClothesID(playerInfo.career, playerInfo.sex);
            body.GetComponent<TurnBasedAniFollow>().UpdatePartView(resID, (playerInfo.sex == ConfigGroup.SEX_MAN) ? ResConfig.HERO_MAN_ANI_PATH + resID + "/" : ResConfig.HERO_WOMEN_ANI_PATH + resID + "/", AnimationResData.AniType.clothes, "");
            //更改4个部分目前外观状态

            InitOutlookInfo();

            //判断是否需要重新创建buff层的特效
            if (playerInfo.career == ConfigGroup.CAREER_MAGE)
            {
                // Only mages show the buff effect: it is created on the first mage Init and
                // reactivated on later ones. The else branch hides it for other careers, which
                // matters when a pooled view that once held a mage is reused.
                if (BuffEffectOBJ == null)
                {
                    CreateBuff();
                }
                else
                {
                    BuffEffectOBJ.gameObject.SetActive(true);
                }
            }
            else
            {
                if (BuffEffectOBJ != null && BuffEffectOBJ.gameObject.activeInHierarchy == true)
                {
                    BuffEffectOBJ.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Monsters use the config ID as both resource ID and path, and skip outlook, titles
            // and the buff effect.
            body.GetComponent<TurnBasedAniFollow>().UpdatePartView(monConfigID, monConfigID, AnimationResData.AniType.monster, "");
        }

    }

    /// <summary>
    ///  在地图上角色脚底，跟随角色的关于buff的特效
    /// </summary>
    void CreateBuff()
    {
        // If the animation library prefab is missing, nothing is taken from the pool and
        // BuffEffectOBJ stays null, so the next mage Init tries again.
        GameObject prefab = Pool.GetPrefab("Animation/Effect/20030_3_animation") as GameObject;
        if (null != prefab)
        {
            // Parented under UEffectLayer, where ResetEffectLayer would otherwise recycle it; the
            // reference check there is what keeps it alive.
            BuffEffectOBJ = Pool.Get(ResConfig.MAP_BODY_BUFF_EFFECT, UEffectLayer.transform);
            tk2dSpriteAnimator v = BuffEffectOBJ.GetComponent<tk2dSpriteAnimator>();

            tk2dSprite tk2dsprite = BuffEffectOBJ.GetComponent<tk2dSprite>();
            tk2dsprite.SortingOrder = 12;
            BuffEffectOBJ.name = "20030_3";
            v.Library = prefab.GetComponent<tk2dSpriteAnimation>();
        }

    }

    void InitOutlookInfo()
    {

        // With no outlook data, the default clothes loaded in Init stay as they are.
        if (playerInfo.outlook_property == null) return;

        // This is a reference comparison, so only the local player's own info object takes this
        // branch and reads heroVO's outlook dictionary instead of the message data.
        if (playerInfo == PlayerManager.me)
        {
            //用PlayerManager.me身上的外观数据，覆盖掉playerInfo.outlook_property身上的外观数据
            //它的MSG里带的外观数据，与PlayerManager.ME的外观数据，可能会在玩家替换过装备后，会出现不一致的地方
            //统一都采用PlayerManager.UE身上的最新数据
            foreach (OutlookPopertyList item in PlayerManager.heroVO.OutLookDict.Values)
            {
                UpdatePlayerOutLook(item);
            }

        }
        else
        {
            for (int i = 0; i < playerInfo.outlook_property.Length; i++)
            {
                OutlookPopertyList item = playerInfo.outlook_property[i];
                UpdatePlayerOutLook(item);

            }
        }
    }

    /// <summary>
    ///玩家角色（身体，武器，翅膀）玩家的Anim部分（部分）
    /// </summary>
    /// <param name="part">tk2dSprite部件</param>
    /// <param name="resID">部件动画ID</param>
    /// <param name="path">部件动画路径</param>
    /// <returns></returns>

    public bool UpdatePartView(tk2dSpriteAnimator part, string resID, string path)
    {
        // An empty ID means nothing to load and returns false silently. A missing prefab is logged
        // and also returns false. For example, path "p" and resID "r" look up
        // "Animation/p/r_animation".
        if (resID != string.Empty)
        {
            Object prefab = Pool.GetPrefab("Animation/" + path + "/" + resID + "_animation");
            if (prefab != null)
            {
                part.Library = (prefab as GameObject).GetComponent<tk2dSpriteAnimation>();
                return true;
            }
            else
            {
                ErrorLogManager.instance.SendErrorLog("PlayerView UpdatePartView Resource Miss Error Path:Animation/" + path + "/" + resID + "_animation");
                return false;
            }
        }
        else return false;
    }



    /// <summary>
    /// Looks up AnimationFollow on first access and caches it. If the lookup finds nothing, it is
    /// repeated on the next access.
    /// </summary>
    public AnimationFollow partAniFollow
    {
        get
        {
            if (aniFollow == null)
                aniFollow = this.gameObject.GetComponent<AnimationFollow>();
            return aniFollow;
        }
    }

    /// <summary>
    /// 更新角色外观
    /// </summary>
    public void UpdatePlayerOutLook(OutlookPopertyList item)
    {
        // A non-zero fashion ID overrides cfg_id. For example, cfg_id 101 with fashion_id 205
        // resolves goods config 205, and with fashion_id 0 it resolves 101.
        long id = 0;

        if (item != null)
        {
            id = item.cfg_id;
            if (item.fashion_id != 0)
            {
                id = item.fashion_id;
            }
        }
        Config.Goodscfg goodCfg;
        bool isUpdate = false;

        switch (item.property_id)
        {
            // The body is shown even when the goods config is missing. In that case no new
            // animation is loaded and the body keeps what it had, such as Init's default clothes.
            case (byte)OutlookType.CLOTHE:
                goodCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(id);
                string resID = "s_" + ManagerTemplate<ItemManager>.instance.getNewerClothesID(playerInfo.career, playerInfo.sex);
                if (goodCfg != null)
                {
                    resID = goodCfg.sceneResId;
                    isUpdate = body.GetComponent<TurnBasedAniFollow>().UpdatePartView(resID, (playerInfo.sex == ConfigGroup.SEX_MAN) ? ResConfig.HERO_MAN_ANI_PATH + resID + "/" : ResConfig.HERO_WOMEN_ANI_PATH + resID + "/", AnimationResData.AniType.clothes, "");
                }

                body.gameObject.SetActive(true);
                break;
            case (byte)OutlookType.WEAPON:
                goodCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(id);

                string weaponResID = string.Empty;
                if (goodCfg != null)
                {
                    weaponResID = goodCfg.sceneResId;
                    isUpdate = weapon.GetComponent<TurnBasedAniFollow>().UpdatePartView(weaponResID, ResConfig.WEAPON_ANI_PATH + weaponResID + "/", AnimationResData.AniType.weapon, "");
                }
                // The weapon is visible only if its animation library actually loaded, so a
                // missing config or resource hides it.
                weapon.gameObject.SetActive(isUpdate);
                break;
            case (byte)OutlookType.WINE:
                string wingResID = string.Empty;
                bool isRelicOrWing = false;

                // Wing resource priority is: fashion_id, then the first extra_data value as a
                // fashion ID, then cfg_id as a plain wing config. With none of these, the wing
                // object is left untouched.
                if (item.fashion_id != 0)
                {
                    Config.WingFashionCfg fashionCfg = ManagerTemplate<WingManager>.instance.GetWingFashionCfg(item.fashion_id);
                    wingResID = fashionCfg.resourceScene;
                    isRelicOrWing = true;
                }
                else if (item.extra_data != null && item.extra_data.Length > 0)
                {
                    Config.WingFashionCfg fashionCfg = ManagerTemplate<WingManager>.instance.GetWingFashionCfg(item.extra_data[0]);
                    wingResID = fashionCfg.resourceScene;
                    isRelicOrWing = true;
                }
                else if (item.cfg_id != 0)
                {
                    Config.Wingcfg wingCfg = ManagerTemplate<WingManager>.instance.GetWingcfg(item.cfg_id);
                    wingResID = wingCfg != null ? wingCfg.sceneResourceId : string.Empty;
                    isRelicOrWing = true;
                }
                else
                {
                    isRelicOrWing = false;
                }

                if (isRelicOrWing)
                {

                    wing.GetComponent<TurnBasedAniFollow>().bPlayerIsWarrior = playerInfo.career == (int)JobTurn.WARRIOR;
                    isUpdate = wing.GetComponent<TurnBasedAniFollow>().UpdatePartView(wingResID, ResConfig.WING_ANI_PATH + wingResID + "/", AnimationResData.AniType.wing, "");
                    // Wing offset depends on sex: male sits at the local origin, other values sit
                    // 4 units lower.
                    if (playerInfo.sex == (int)SEXTYPE.MALE)
                    {
                        wing.gameObject.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        wing.gameObject.transform.localPosition = Vector3.zero + Vector3.down * 4;
                    }
                    // Shown regardless of whether UpdatePartView succeeded, unlike the weapon,
                    // which follows the load result.
                    wing.gameObject.SetActive(true);

                }
                break;
            case (byte)OutlookType.TITLE:
                // Cleared first so titles absent from this entry disappear. When extra_data holds
                // several IDs of the same type, only the first one is kept.
                titleDict.Clear();


                foreach (int tid in item.extra_data)
                {
                    Titlecfg titleCfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(tid);
                    if (!titleDict.ContainsKey(titleCfg.type))
                    {
                        titleDict.Add(titleCfg.type, titleCfg.titleSceneId);
                    }

                }

                UpdateTitleView();
                break;
        }
    }

    /// <summary>
    /// 更新角色头顶称号
    /// </summary>
    private void UpdateTitleView()
    {
        // Titles stack upward from a base height of 95, rank (type 16) first and king (type 15)
        // above it. Heights use integer division before scaling by 0.6. Example: a rank sprite 60
        // high gives 95+18−3=110 for its position, then 128; a king sprite 50 high then reaches
        // 128+15−3=140 and is placed at 137.
        float totalHeight = 95F;
        if(titleDict.ContainsKey(16))
        {
            if (! rankTitle.gameObject.activeInHierarchy)
            {
                rankTitle.gameObject.SetActive(true);
            }
            rankTitle.spriteName = titleDict[16];

            // 记录宽高
            rankTitle.MakePixelPerfect();


            rankTitle.transform.localScale = Vector3.one * 0.6F;
            totalHeight += rankTitle.height / 2 * 0.6F - 3F;

            rankTitle.transform.localPosition = Vector3.up * totalHeight ;
            totalHeight += rankTitle.height / 2 * 0.6F ;
        }
        else
        {
            if (rankTitle != null && rankTitle.gameObject.activeInHierarchy)
            {
                rankTitle.gameObject.SetActive(false);
            }
        }

        if (titleDict.ContainsKey(15))
        {

            if (!kingTitle.gameObject.activeInHierarchy)
            {
                kingTitle.gameObject.SetActive(true);
            }
            kingTitle.spriteName = titleDict[15];
            kingTitle.MakePixelPerfect();

            kingTitle.transform.localScale = Vector3.one * 0.6F;
            totalHeight += kingTitle.height / 2 * 0.6F - 3F;

            kingTitle.transform.localPosition = Vector3.up * ( totalHeight - 3F ) ;
        }
        else
        {

            if (kingTitle != null && kingTitle.gameObject.activeInHierarchy)
            {
                kingTitle.gameObject.SetActive(false);
            }
        }
    }

    public void UpdatePlayerName(string title = "")
    {
    }

 

    /// <summary>
    /// Recycles every tk2dSprite object under the layer, inactive ones included, except the buff
    /// effect.
    /// </summary>
    void ResetEffectLayer(GameObject effectLayer)
    {
        tk2dSprite[] sprites = effectLayer.GetComponentsInChildren<tk2dSprite>(true);

        foreach (tk2dSprite item in sprites)
        {
            if (BuffEffectOBJ != item.gameObject)
            {
                Pool.Recycle(item.gameObject, false);
            }
        }
    }

    /// <summary>
    /// 回收掉名字下面的所有飘血和飘文字的回合制地图view
    /// </summary>
    void RecycleHurtView()
    {
        // Searches inactive children too, so damage and text pop-ups that are already hidden are
        // also returned to the pool.
        NumberPopView[] nps = playerName.GetComponentsInChildren<NumberPopView>(true);
        if (nps != null)
        {
            foreach (var item in nps)
            {
                Pool.Recycle(item.gameObject, true);
            }
        }
    }

    /// <summary>
    /// Clears leftover effects whenever a pooled or hidden view is reactivated.
    /// </summary>
    void OnEnable()
    {
        ResetEffectLayer(UEffectLayer);

    }

    /// <summary>
    /// 重置PlayerView上相关的一些数据.让Pool.Recycle能够回收...
    /// 因为战斗里产生的TurnBasedPlayerView,都是从Pool.Get()出来的.
    /// 但是有近50%没有被Pool.Recycle回收回去. 而是直接SetActive(false)
    /// 销毁掉战斗相关的子View.包括技能View,战斗BuffView
    /// </summary>
    public void Reset()
    {
        // Hides only the optional parts. The body stays active and is shown again by the next
        // clothes outlook entry.
        ResetEffectLayer(UEffectLayer);
        this.RecycleHurtView();

        if (BuffEffectOBJ != null)
        {
            BuffEffectOBJ.gameObject.SetActive(false);
        }
        wing.gameObject.SetActive(false);
        weapon.gameObject.SetActive(false);

        kingTitle.gameObject.SetActive(false);
        rankTitle.gameObject.SetActive(false);
        achiveTitle.gameObject.SetActive(false);

        guildName.gameObject.SetActive(false);

    }

    /// <summary>
    /// hurtValue取正数. 除非是专门加血的情况下,才吃负数(比如过吸血技能时)
    /// </summary>
    /// <param name="hurtValue"></param>
    public void updateHP(long hurtValue = 0)
    {
        // Subtracts from the current HP, so a negative value heals and the default 0 just
        // refreshes the bar and the death check. For example, 1000 with 300 gives 700, and 1000
        // with −200 gives 1200.
        SetHP(curHP - hurtValue);
    }

    public void SetHP(long value)
    {
        curHP = value;
        // Bar fill is the HP fraction, e.g. 700 of 1000 gives 0.7.
        hpBar.value = curHP * 1.0f / playerInfo.hp_lim;

        //如果伤害导致了 玩家HP <= 0  则玩家死亡
        if (curHP <= 0)
        {


            // This death handling runs on every call that leaves HP at or below zero, not only on
            // the first.
            if (BuffEffectOBJ != null)
            {
                BuffEffectOBJ.gameObject.SetActive(false);
            }
            AniControl.changeActionStatus(PlayerAniConifg.actionStatus.DIE);
            ResetEffectLayer(UEffectLayer);
        }
       
    }


    public bool IsDead()
    {
        return curHP <= 0 ? true : false;
    }

    /// <summary>
    /// The parameter, not curHP, decides whether the bar is forced to 0. The view is then reset and
    /// deactivated rather than returned to the pool.
    /// </summary>
    public void FightOver(bool IsDead)
    {
        if (IsDead)
        {
            hpBar.value = 0;
        }

        Reset();
        this.gameObject.SetActive(false);
    }
}
