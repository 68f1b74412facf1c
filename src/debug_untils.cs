/*
 * Lays out a grid of slots and instantiates their objects over several frames, and holds the
 * shared constants and settings that other code reads. PhalanxBoxAsyn turns a row count, a column
 * count and an item cap into a list of slot records with computed positions. It then builds a
 * template copy for each slot, working outward from a start index, _unit slots per side per frame,
 * and reports completion through a flag and an optional callback. Reset is the call that
 * reconfigures a box after Awake has built it once. CameraAspect fixes the camera's aspect ratio,
 * and ColorConst, ConstValue, GameConfig and Global are tables of colors, ids, names,
 * platform-dependent paths and event keys, with a few lookups that map numeric codes to those
 * names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// Slots live in _items in row-major order and keep their GameObjects across Reset calls, so a
/// rebuild reuses existing objects and only instantiates slots whose item is still null. The
/// builder delegate runs for every slot on every build pass, whether the slot is new or reused.
/// </summary>
public class PhalanxBoxAsyn : MonoBehaviour
{
    /// <summary>
    /// 列表的最大个数
    /// </summary>
    public int maxItemCount;

    /// <summary>
    /// 方阵最大行数
    /// </summary>
    public int maxRows;

    /// <summary>
    /// 方阵列数
    /// </summary>
    public int maxColumns;

    /// <summary>
    /// 负责缓存数据的变量
    /// </summary>
    private List<PhlanxBoxContent> _items = new List<PhlanxBoxContent>();

    /// <summary>
    /// Lower edge of the built range: slots below this index are still waiting, and _Build counts
    /// it down toward 0.
    /// </summary>
    public int _smallerIndex;

    /// <summary>
    /// Upper edge of the built range, exclusive: slots from here to the end are still waiting, and
    /// _Build counts it up toward items.Count.
    /// </summary>
    public int _biggerIndex;

    /// <summary>
    /// 每帧构建的程度
    /// </summary>
    public int _unit = 1;
   
    /// <summary>
    /// 负责构建的委托
    /// </summary>
    public Action<PhlanxBoxContent> _builder;

   /// <summary>
   /// One grid cell: index is its row-major cell number (row × maxColumns + column), position is
   /// the local position computed for it, and item stays null until _BuildContent instantiates the
   /// template for it.
   /// </summary>
   public class PhlanxBoxContent
    {
        /// <summary>
        /// index
        /// </summary>
        public int index;

       /// <summary>
        /// item
       /// </summary>
        public GameObject item;

        /// <summary>
        /// 坐标
        /// </summary>
        public Vector3 position = Vector3.zero;
    };

   /// <summary>
   /// 模板
   /// </summary>
    public GameObject template;

   /// <summary>
   /// 每行最后一个使用单独的间隔
   /// </summary>
    public bool useLastSort = false; 

    /// <summary>
    /// Extra x offset used only when useLastSort is set; the last column is placed at the x of the
    /// column before it plus this value, instead of one more spacing step.
    /// </summary>
    public int lastspacing = 0;

    /// <summary>
    /// 创建prefab
    /// </summary>
    public bool temlateIsPrefab = true;
    /// <summary>
    /// 资源的路径
    /// </summary>

    public string prefabPath = string.Empty;

    /// <summary>
    /// 物体缓冲池
    /// </summary>
    public List<PhlanxBoxContent> items
    {
        // Hands out the live list itself, so callers that add or remove entries change what the
        // box builds and destroys.
        get
        {
            return _items;
        }
    }

    /// <summary>
    /// 返回方阵中某个位置列表项的PhalanxBoxItem
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public PhlanxBoxContent Get(int index)
    {
        // Returns null for an index at or past the end, and also for a slot that exists but has no
        // object yet is not possible here, since this returns the record, not its item.
        return (_items.Count <= index) ? null : _items[index];
    }

    /// <summary>
    /// 返回方阵中某个位置类型为T的Component
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="index"></param>
    /// <returns></returns>
    public T Get<T>(int index)
        where T : Component
    {
        // The record may exist with a null item while the frame-by-frame build is still running,
        // so the component lookup only happens once the object has been instantiated.
        GameObject gb = Get(index).item;
        return (gb != null) ? gb.GetComponent<T>() : null;
    }


    /// <summary>
    /// 排列子节点
    /// </summary>
    void Awake()
    {
        // Loading the template must come first, because CreateComponent does nothing at all when
        // template is null.
        _PreAwake();
        CreateComponent();
    }

    /// <summary>
    /// awake之前需要做的准备
    /// </summary>
    void _PreAwake()
    {
        // A template placed in the scene is hidden so only its copies show; a prefab template is
        // loaded from Resources instead and is null if nothing is at prefabPath or the asset is
        // not a GameObject.
        if (!temlateIsPrefab)
        {
            if (template != null)
            {
                //消除模板的显示

                template.SetActive(false);
            }
        }
        else
        {
            template = Resources.Load(prefabPath) as GameObject;
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    /// <param name="maxRows"></param>
    /// <param name="maxColumns"></param>
    /// <param name="maxItemCount"></param>
    /// <param name="startIndex"></param>
    public void Reset(int maxRows, int maxColumns, int maxItemCount, int startIndex, int unit, Action<PhlanxBoxContent> builder, Action buildFinishedHandler = null)
    {
        //上下行数,每行数量,列表总数,开始index
        this.maxRows = maxRows;
        this.maxColumns = maxColumns;
        this.maxItemCount = maxItemCount;
        // Both edges start at the same index, so the first _Build pass builds outward from
        // startIndex in both directions.
        _smallerIndex = _biggerIndex = startIndex;
        
        //每帧构建数量
        this._unit = unit;
        this._builder = builder;

        // Cleared before anything is built so callers polling the flag never see true left over
        // from a previous build.
        buildingFinished = false;
        this.buildingFinishedHandler = buildFinishedHandler;

        // Stops any _BuildAsyn still running from an earlier Reset; without this, two coroutines
        // would advance the same indices and fire the callback twice.
        StopAllCoroutines();

        // Lets Reset work on a box whose Awake ran before prefabPath was set, or whose template is
        // otherwise missing.
        if (null == template)
        {
            _PreAwake();
        }

        // Existing slot objects are kept and repositioned, so a Reset with the same dimensions
        // only reruns the builder on them.
        _RefreshComponent();
    }

    public void ResetPosition(Vector2 newInitPos, Vector2 newSpacing) {
        return;
    }



    /// <summary>
    /// 执行这个方法来完成构建过程
    /// </summary>
    public void _RefreshComponent()
    {
        //创建索引的位置	
        int count = Mathf.Min(maxColumns * maxRows, maxItemCount);

        //刷新数量
        if (_items.Count > count)
        {
            // Walks backward so RemoveAt never shifts an entry that the loop has yet to visit, and
            // destroys each surplus object so that none is left orphaned in the scene.
            for (int i = _items.Count - 1; i >= count; --i)
            {
                GameObject.Destroy(_items[i].item);
                _items.RemoveAt(i);
            }
        }

        CreateComponent();
    }

    public Vector2 m_InitPosition;
    public Vector2 m_Spacing;
    /// <summary>
    /// Walks the grid row by row, repositioning slots that already exist and appending new records
    /// for the rest, then runs one build pass at once and hands the remainder to the coroutine.
    /// </summary>
    private void CreateComponent()
    {

        // With no template, nothing is laid out, built or reported, so buildingFinished stays
        // false and the finished handler never fires.
        if (template != null)
        {
            // Slots with a cell number below this count already exist from an earlier pass and are
            // only moved; later cells get new records.
            int count = _items.Count;
            bool isBreak = false;
            for (int r = 0; r < maxRows; r++)
            {
                for (int c = 0; c < maxColumns; c++)//每行
                {
                    // Cell number + 1 is the number of slots needed to reach this cell; if the
                    // list already holds that many, cell r*maxColumns+c is already a record.
                    if ((r * maxColumns + c + 1) <= count)
                    {
                        //重置位置
                        Vector3 pos;
                        // Example: with m_InitPosition (0,0) and m_Spacing (100,-120), row 1,
                        // column 2 lands at (200,-120). Spacing may be negative to grow the grid
                        // left or down.
                        pos = new Vector3(m_InitPosition.x + c * m_Spacing.x, m_InitPosition.y + r * m_Spacing.y, 0);
                        if (c == maxColumns - 1 && useLastSort)
                        {
                            // Example: with 4 columns, x spacing 100 and lastspacing 150, column 3
                            // goes to (0 + 2×100) + 150 = 350 instead of 300. The same rule is
                            // repeated below for new slots, so both branches must change together.
                            pos = new Vector3((float)(m_InitPosition.x + ((c - 1) * m_Spacing.x)) + lastspacing, m_InitPosition.y + r * m_Spacing.y, 0);
                        }
                        _items[r * maxColumns + c].position = pos;
                        // A slot whose object is not built yet gets its object placed later by
                        // _BuildContent from the stored position.
                        if (_items[r * maxColumns + c].item != null)
                            _items[r * maxColumns + c].item.transform.localPosition = pos;
                    }
                    else
                    {
                        //新建位置
                       
                            var content = new PhlanxBoxContent() { index = r * maxColumns + c };
                            // Only the record is created here; the object is instantiated later by
                            // _Build so the cost is spread over frames.
                            content.position = new Vector3(m_InitPosition.x + c * m_Spacing.x, m_InitPosition.y + r * m_Spacing.y, 0);
                            if (c == maxColumns - 1 && useLastSort)
                            {
                                content.position = new Vector3((float)(m_InitPosition.x + ((c - 1) * m_Spacing.x)) + lastspacing, m_InitPosition.y + r * m_Spacing.y, 0);
                            }
                            _items.Add(content);
                       
                    }
                    // Stops once the cell that makes the count reach maxItemCount has been
                    // handled. Cell 0 is processed before this check, so even a cap of 0 leaves
                    // one slot.
                    if (r * maxColumns + c + 1 >= maxItemCount)
                    {
                        isBreak = true;
                        break;
                    }
                }
                // The inner break only leaves the column loop; this flag carries the stop out of
                // the row loop.
                if (isBreak == true)
                    break;
            }

            // The first pass runs in the same frame as the call, so slots near the start index
            // appear at once.
            this._Build();

            // Anything left on either side of the built range goes to the coroutine; when the
            // first pass already covered every slot, completion is reported right away in this
            // frame.
            if (_smallerIndex > 0 || _biggerIndex < items.Count)
            {
                buildingFinished = false;
                StartCoroutine(_BuildAsyn());
            }
            else
            {
                this.buildingFinished = true;

                if (null != buildingFinishedHandler)
                {
                    buildingFinishedHandler();
                }
            }

        }
    }

    /// <summary>
    /// 执行这个方法来完成构建过程
    /// </summary>
    IEnumerator _BuildAsyn()
    {
        // Each iteration waits one frame and then builds up to _unit slots on each side, until the
        // range covers the whole list. Example: 10 slots, start 4, _unit 2 — the first pass builds
        // 4,5,3,2; the next frame builds 6,7,1,0; the frame after that builds 8,9, and then the
        // flag is set.
        while (_smallerIndex > 0 || _biggerIndex < items.Count)
        {
            yield return null;

            this._Build();
        }

        // The flag is set before the handler runs, so the handler sees buildingFinished as true.
        this.buildingFinished = true;
        if (null != buildingFinishedHandler)
        {
            buildingFinishedHandler();
        }
    }

    /// <summary>
    /// 构建一步
    /// </summary>
    void _Build()
    {
        // focus the bigger part
        // step one part of Items
        var size = _biggerIndex;
        // Builds up to _unit slots upward from _biggerIndex, capped at the list end. The index is
        // moved per slot, so it always marks the first unbuilt slot. Each pass moves each index by
        // at most _unit, so a _unit of 0 leaves both indices where they are.
        for (int i = size; i < Math.Min(size + _unit, items.Count); ++i)
        {
            _BuildContent(items[i]);
            ++_biggerIndex;
        }

        // focus the smaller part
        // step one part of items
        size = _smallerIndex;
        // Builds up to _unit slots downward, from _smallerIndex - 1 to no lower than 0. The index
        // is lowered per slot, so it always marks the lowest built slot.
        for (int i = size - 1; i >= Math.Max(0, size - _unit); --i)
        {
            _BuildContent(items[i]);
            --_smallerIndex;
        }
    }

    /// <summary>
    /// 构建是否完成
    /// </summary>
    public bool buildingFinished;

    /// <summary>
    /// 创建的终止的绑定事件
    /// </summary>
    public Action buildingFinishedHandler;

    /// <summary>
    /// 生成内容的parent
    /// </summary>
    public GameObject templateParent;

    /// <summary>
    /// Instantiates the template for a slot the first time it is built, then always passes the slot
    /// to _builder, so a reused slot is refreshed without being recreated.
    /// </summary>
    private void _BuildContent(PhlanxBoxContent content)
    {
        // create new instance of sliceTemplate if needed
        if (content.item == null)//为空则创建新内容
        {
            GameObject gb;//如果设置了值，生成该值下的生成
            // Parent choice: templateParent if set, otherwise the template's own parent, so copies
            // sit beside a scene template, otherwise this GameObject, which is the case for a
            // loaded prefab.
            if (null == templateParent)
            {
                //使用储存的model作为模板
                if (template.transform.parent != null)
                {
                    // NGUITools.AddChild instantiates the template under the given parent.
                    gb = NGUITools.AddChild(template.transform.parent.gameObject, template);
                }
                else
                {
                    gb = NGUITools.AddChild(this.gameObject, template);
                }
            }
            else
            {
                gb = NGUITools.AddChild(templateParent, template);
            }
            // Needed because a scene template was deactivated in _PreAwake, and its copies would
            // start inactive too.
            gb.SetActive(true);

            // Uses the position computed during layout, so later repositioning in CreateComponent
            // and this first placement agree.
            gb.transform.localPosition = content.position;

            content.item = gb;
        }

        if (null != _builder)
        {
            _builder(content);
        }

    }

}
/// <summary>
/// Forces the camera attached to this GameObject to a fixed width-to-height ratio of 1.5, that is
/// 3:2, when the scene starts.
/// </summary>
public class CameraAspect : MonoBehaviour {
    /// <summary>
    /// 设置镜头的宽高比
    /// </summary>
    void Start()
    {
        camera.aspect = 1.5f;
    }
}
/// <summary>
/// Static color table: Color values built from 0–255 channel numbers, and matching bracketed
/// six-digit hex strings in the inline color tag form NGUI labels accept. Fields are static and not
/// readonly, so any code can reassign them for everyone.
/// </summary>
public class ColorConst
{
	//颜色值(小写使用)
	public static Color color1 = Color.white;
	public static Color color2 = Color.yellow;
	/// <summary>
	/// The cast applies to the numerator before the division, making it floating-point division;
	/// without it 252/255 would be integer division and give 0. Each channel ends up in Unity's 0–1
	/// range.
	/// </summary>
	public static Color color3 = new Color ((float)252/255, (float)110/255, (float)253/255);
	public static Color color4 = new Color ((float)254/255, (float)158/255, (float)36/255);
	public static Color color5 = new Color ((float)107/255, (float)207/255, (float)255/255);
	public static Color color6 = new Color ((float)68/255, (float)253/255, (float)108/255);
	public static Color color7 = new Color ((float)255/255, (float)75/255, (float)72/255);

	public static Color colorA = new Color ((float)163/255, (float)190/255, (float)209/255);
	public static Color colorB = new Color ((float)216/255, (float)213/255, (float)185/255);
	public static Color colorC = new Color ((float)255/255, (float)248/255, (float)173/255);
	public static Color colorD = new Color ((float)220/255, (float)207/255, (float)249/255);
	public static Color colorE = new Color ((float)197/255, (float)198/255, (float)199/255);
	public static Color colorF = new Color ((float)125/255, (float)125/255, (float)125/255);
	public static Color colorG = new Color ((float)204/255, (float)223/255, (float)255/255);
	public static Color colorG1 = new Color ((float)20/255, (float)55/255, (float)83/255);
	public static Color colorH = new Color ((float)128/255, (float)142/255, (float)174/255);
	public static Color colorH1 = new Color ((float)11/255, (float)32/255, (float)79/255);
	public static Color colorI = new Color ((float)255/255, (float)230/255, (float)196/255);
	public static Color colorI1 = new Color ((float)69/255, (float)37/255, (float)0/255);
	public static Color colorJ = new Color ((float)200/255, (float)217/255, (float)255/255);
	public static Color colorJ1 = new Color ((float)22/255, (float)63/255, (float)154/255);
	public static Color colorK = new Color ((float)126/255, (float)111/255, (float)91/255);
	public static Color colorK1 = new Color ((float)39/255, (float)21/255, (float)0/255);
	public static Color colorL = new Color ((float)100/255, (float)108/255, (float)127/255);
	public static Color colorL1 = new Color ((float)0/255, (float)19/255, (float)62/255);
	public static Color colorM = new Color ((float)127/255, (float)153/255, (float)208/255);
	public static Color colorM1 = new Color ((float)12/255, (float)26/255, (float)52/255);
	public static Color colorN = new Color ((float)214/255, (float)227/255, (float)255/255);
	public static Color colorN1 = new Color ((float)30/255, (float)52/255, (float)102/255);

	//颜色表达式
	public static string colorString01 = "[ffffff]";
	public static string colorString02 = "[fff072]";
	public static string colorString03 = "[fd6eff]";
	public static string colorString04 = "[ffa024]";
	public static string colorString05 = "[6bcfff]";
	public static string colorString06 = "[44fd6c]";
	public static string colorString07 = "[ff4848]";
	public static string colorString08 = "[fff072]";
	public static string colorStringA = "[a3bed1]";
	public static string colorStringB = "[d8d5b9]";
	public static string colorStringC = "[fff8ad]";
	public static string colorStringD = "[dccff9]";
	public static string colorStringE = "[c5c6c7]";
	public static string colorStringF = "[7d7d7d]";
	public static string colorStringG = "[ccdfff]";
	public static string colorStringG1 = "[143753]";
	public static string colorStringH = "[808eae]";
	public static string colorStringH1 = "[0b204f]";
	public static string colorStringI = "[ffe6c4]";
	public static string colorStringI1 = "[452500]";
	public static string colorStringJ = "[c8d9ff]";
	public static string colorStringJ1 = "[163f9a]";
	public static string colorStringK = "[7e6f5b]";
	public static string colorStringK1 = "[271500]";
	public static string colorStringL = "[646c7f]";
	public static string colorStringL1 = "[00133e]";
	public static string colorStringM = "[7f99d0]";
	public static string colorStringM1 = "[0c1a34]";
	public static string colorStringN = "[d6e3ff]";
	public static string colorStringN1 = "[1e3466]";

}
/// <summary>
/// Game-wide constants and a few lookups. The const fields are copied into calling code when it is
/// compiled, while the static fields, the colors and CurrencyList, are read at run time.
/// </summary>
public class ConstValue
{
    /// <summary>
    /// 通灵符ID
    /// </summary>
    public const int ITEM_ID_MAYA = 340301;

    /// <summary>
    /// These tags use the same bracketed hex form as ColorConst's strings.
    /// </summary>
    public const string COLOR_GREEN = "[44fd6c]";
    public const string COLOR_RED = "[ff4848]";

    /// <summary>
    /// 阵营名称
    /// </summary>
    public const string CAMP_NAME_ONE = "勇气女神";
    /// <summary>
    /// Display text and sprite names for the two camps; the _ONE and _TWO suffixes pair each name
    /// with its icon.
    /// </summary>
    public const string CAMP_NAME_TWO= "智慧女神";
    public const string CAMP_ICON_ONE= "DL_yqns";
    public const string CAMP_ICON_TWO = "DL_zhns";
    /// <summary>
    /// 职业名称
    /// </summary>
    public const string CAREER_WARRIOR = "战士";
    public const string CAREER_MAGE = "法师";
    public const string CAREER_TAOIST = "圣职";

    /// <summary>
    /// Also used as the career code for warriors by CAREER_NAME and loadingRunBg, so changing this
    /// value changes those lookups as well.
    /// </summary>
    public const int PARTY_DUNGEON_ALL_TEAM_INDEX = 100;
    public const int PARTY_DUNGEON_TEAM_DUNHEON_INDEX = 101;

    //任务收集类型
    public const int TASK_COLLECT_TYPE_MONSTER = 1;//杀怪
    public const int TASK_COLLECT_TYPE_ITEM = 2;//收集物品

    //武器强化特效位数
    public const int STRENGTHEN_EFFECT_FIRST_COUNT = 6;
    /// <summary>
    /// Three count thresholds, in rising order.
    /// </summary>
    public const int STRENGTHEN_EFFECT_SECOND_COUNT = 10;
    public const int STRENGTHEN_EFFECT_THIRD_COUNT = 15;
    /// <summary>
    /// player hp percent 
    /// </summary>
    public const int PLAYER_HP_PERCENT_SHOW_HURTED_TIPS = 30;//30%

    /// <summary>
    /// fight status
    /// </summary>
    public const int PLAYER_FIGHT_STATUS = 0;

    /// <summary>
    /// 没有受伤
    /// </summary>
    public const int PLAYER_HURTED_STATUS_NONE = 0;

    /// <summary>
    /// 第一次受伤
    /// </summary>
    public const int PLAYER_HURTED_STATUS_FIRST = 1;

    /// <summary>
    /// 其他受伤
    /// </summary>
    public const int PLAYER_HURTED_STATUS_OTHER = 2;

    /// <summary>
    /// 角色默认外形
    /// </summary>
    public const string PLAYER_DEFAULE_OUTLOOK = "s_0000";

    /// <summary>
    /// 复活需要消耗的物品id
    /// </summary>
    public const int RELIVE_COST_GOODS_ID_INT = 340101;
    /// <summary>
    /// Same id as RELIVE_COST_GOODS_ID_INT written as text; the two must be changed together.
    /// </summary>
    public const string RELIVE_COST_GOODS_ID = "340101";

    /// <summary>
    /// 好友选中动画
    /// </summary>
    public const string FRIEND_SELECT_ANIMATION_NAME = "charactor_selected";

    /// <summary>
    /// 怪物选中动画
    /// </summary>
    public const string ENMY_SELECT_ANIMATION_NAME = "monster_circle";

    /// <summary>
    /// 砸开蛋的动画
    /// </summary>
    public const string BREAK_EGG_ANIMATION_NAME = "breakEgg_effects";

    /// <summary>
    /// 游戏货币名称
    /// </summary>
    public const string GAME_DIAMOND = "钻石";
    public const string GAME_BIND_DIAMOND = "绑定钻石";
    public const string GAME_COIN = "金币";
    public const string GAME_RMB = "元";

    /// <summary>
    /// 点击翻牌动画
    /// </summary>
    public const string CLICK_GROUND_ANIMATION_NAME = "click_effects";
    //初始技能等级
    public const int SKILL_INIT_LEVEL = 1;
    /// <summary>
    /// 杀戮值需要的清除道具bid
    /// </summary>
    public const int CLEAR_PK_VALUE_ITEMID = 12; //万恶之源

    /// <summary>
    /// 任务聊天间隔时间
    /// </summary>
    public const int TASK_CHAT_TIME = 3000;//配表

    
    /// <summary>
    /// 普通攻击
    /// </summary>
    public const int COMMON_DAMAGE = 1;

    /// <summary>
    /// 会心一击
    /// </summary>
    public const int CRIT_DAMAGE = 2;

    /// <summary>
    /// 闪避
    /// </summary>
    public const int DODGE_DAMAGE = 3;

    /// <summary>
    /// 免伤
    /// </summary>
    public const int ANTI_UNBROKE_DAMAGE = 4;

    /// <summary>
    /// 技能特效显示层级
    /// </summary>
    public const int SKILL_EFFECT_LAYER = -1;

    /// <summary>
    /// 地图瓦片物体显示层级
    /// </summary>
    public const int MAP_TILE_ORDER_LAYER = -3;

    /// <summary>
    /// 地图Buff显示层级
    /// </summary>
    public const int MAP_BUFF_ORDER_LAYER = -2;

    /// <summary>
    /// 技能特效cocos的缩放比
    /// </summary>
    public const float SKILL_EFFECT_LOCAL_SCALE = 65;//配表

    /// <summary>
    /// 阴影缩放比例
    /// </summary>
    public const float SHADW_LOCAL_SCALE = 40;

    //-------------------------------------------------------------------
    //语音运行模式
    public const int STONE_NPC_NONE = 0;
    /// <summary>
    /// Mode codes from 0 to 4, kept distinct so that they can be compared as plain ints.
    /// </summary>
    public const int STONE_NPC_PLAYER = 1;
    public const int STONE_NPC_TEAM = 2;
    public const int STONE_NPC_GUILD = 3;
    public const int STONE_NPC_CAMP = 4;



    //语音标识变量
    // 穿装备--穿戴装备
    // 背包掉落--掉绝世好装备
    // 背包掉落--掉垃圾装备
    // 普通攻击--玩家暴击
    // 普通攻击--玩家死亡
    // 普通攻击--玩家受击
    // 拾取--拾取虚拟物品（被动拾取）
    // 拾取--拾取虚拟物品（点击物品）
    // 玩家升级界面，玩家level up
    // 按钮点击音
    // other，走路
    // other，坐骑走路
    // 技能升级--技能升级成功
    // 符文升级成功
    // 打开商店
    // 打开放售商城
    // 打开炼星界面
    // 升级--成功
    // 升级--失败
    // 宝石镶嵌
    // 玩家强化动画、炼星成功、符文升级成功、
    // 战斗开始
    // 获得大额财产、领取npc任务奖励并提交任务
    // 战斗胜利--副本胜利
    // --关闭面板，包括各种界面
    // 回收
    // 熔炉界面的--合成按钮，合成成功
    // 熔炉界面的--注灵按钮，注灵成功
    // 熔炉界面的--洗炼按钮，洗炼成功
    // 幸运机
    // --go
    // --go，启动
    // --go，中间过程
    // --go，结束
    // 幸运之轮
    // operator
    // 领取奖励声音
    // 联盟种子，拉姆胸口会亮的那个
    // 私聊（世界频道，这个要加在聊天的协议里）

    /// <summary>
    /// 穿装备--穿戴装备
    /// </summary>
    public const string MUSIC_WEAR_EQUIP = "wear_equip";

    /// <summary>
    /// 背包掉落--掉绝世好装备
    /// </summary>
    public const string MUSIC_DROP_GREAT_GOODS = "drop_great_item";

    /// <summary>
    /// 背包掉落--掉垃圾装备
    /// </summary>
    public const string MUSIC_DROP_BAD_GOODS = "drop_bad_goods";

    /// <summary>
    /// 普通攻击--玩家暴击（后缀）
    /// </summary>
    public const string MUSIC_PLAYER_CRIT_SUBFIX = "_crit";

    /// <summary>
    /// 普通攻击--玩家死亡（后缀）
    /// </summary>
    public const string MUSIC_PLAYER_DIE_SUBFIX = "_die";

    /// <summary>
    /// 普通攻击--玩家受击（后缀）
    /// </summary>
    public const string MUSIC_PLAYER_HURT_SUBFIX = "_hurt";

    /// <summary>
    /// 拾取--拾取虚拟物品（被动拾取）
    /// </summary>
    public const string MUSIC_PICK_ITEM = "pick_item";

    /// <summary>
    /// 拾取--拾取虚拟物品（点击物品）
    /// </summary>
    public const string MUSIC_PICK_MONEY = "pick_money";

    /// <summary>
    /// 玩家升级界面，玩家level up
    /// </summary>
    public const string MUSIC_ROLE_LEVEL_UP = "role_level_up";

    /// <summary>
    /// 按钮点击音
    /// </summary>
    public const string MUSIC_UI_BUTTON_CLICK = "ui_click";

    /// <summary>
    /// other，走路
    /// </summary>
    public const string MUSIC_WALK = "walk";

    /// <summary>
    /// other，坐骑走路
    /// </summary>
    public const string MUSIC_RIDE_WALK = "ride_walk";

    /// <summary>
    /// 技能升级--技能升级成功
    /// </summary>
    public const string MUSIC_SKILL_LEVEL_UP = "skill_level_up";

    /// <summary>
    /// 符文升级成功
    /// </summary>
    public const string MUSIC_FUWEN_LEVEL_UP = "fuwen_level_up";

    /// <summary>
    /// 打开商店
    /// </summary>
    public const string MUSIC_OPEN_SHOP = "open_shop";

    /// <summary>
    /// 打开放售商城
    /// </summary>
    public const string MUSIC_OPEN_SALE_SHOP = "open_sale_shop";

    /// <summary>
    /// 打开炼星界面
    /// </summary>
    public const string MUSIC_OPEN_CRAFT = "open_craft";

    /// <summary>
    /// 升级--成功
    /// </summary>
    public const string MUSIC_CRAFT_SUCCESS = "operate_success";

    /// <summary>
    /// 升级--失败
    /// </summary>
    public const string MUSIC_CRAFT_FAIL = "operate_fail";

    /// <summary>
    /// 宝石镶嵌
    /// </summary>
    public const string MUSIC_MOSAIC_STONE = "mosaic_stone";
    /// <summary>
    /// power
    /// </summary>
    public const string MUSIC_POWER_ADD = "power";

    /// <summary>
    /// 登录界面
    /// </summary>
    public const string MUSIC_LOGIN = "mic_bj_denglu";

    /// <summary>
    /// --战斗胜利--副本胜利
    /// </summary>
    public const string MUSIC_DUNGEON_SUCCESS = "dungon_win";

    /// <summary>
    /// 任务完成
    /// </summary>
    public const string MUSIC_TASK_FINISH = "task_finish";

    /// <summary>
    ///  --关闭面板，包括各种界面
    /// </summary>
    public const string MUSIC_CLOSE_PANEL = "close_panel";

    /// <summary>
    /// 回收
    /// </summary>
    public const string MUSIC_RECYCLE = "recycle";

    /// <summary>
    /// 熔炉界面的--合成按钮
    /// </summary>
    public const string MUSIC_FURNACE_COMPOSITE = "furnace_composite";
    /// <summary>
    /// 熔炉界面的--注灵按钮
    /// </summary>
    public const string MUSIC_FURNACE_STRENGTHEN = "furnace_strengthen";
    /// <summary>
    /// 熔炉界面的--洗炼按钮
    /// </summary>
    public const string MUSIC_FURNACE_SUCCINCT = "furnace_succinct";

    /// <summary>
    /// 幸运机
    /// </summary>
    public const string MUSIC_LUCKY_MACHINE = "go";

    /// <summary>
    /// 幸运机开始
    /// </summary>
    public const string MUSIC_LUCKY_MACHINE_START = "go_start";

    /// <summary>
    /// 幸运机中间
    /// </summary>
    public const string MUSIC_LUCKY_MACHINE_LOOPING = "go_looping";

    /// <summary>
    /// 幸运机结束
    /// </summary>
    public const string MUSIC_LUCKY_MACHINE_END = "go_end";
    

    /// <summary>
    /// 幸运之轮
    /// </summary>
    public const string MUSIC_WHEEL_LUKY = "wheel_luky";

    /// <summary>
    /// 操作 --技能点击 符文卡点击
    /// </summary>
    public const string MUSIC_OPERATOR = "operator";

    /// <summary>
    /// 领取奖励声音
    /// </summary>
    public const string MUSIC_GETREWARD = "get_reward";

    /// <summary>
    /// 联盟种子
    /// </summary>
    public const string MUSIC_SEED = "union_seed";

    /// <summary>
    /// 私聊（世界频道）
    /// </summary>
    public const string MUSIC_PRIVATE_CHAT = "private_chat";

    /// <summary>
    /// pvp胜利
    /// </summary>
    public const string MUSIC_PVP_WIN = "fight_win";

    /// <summary>
    /// pvp失败
    /// </summary>
    public const string MUSIC_PVP_FAIL = "fight_fail";
    //-------------------------------------------------------------------

    /// <summary>
    /// 单独播放
    /// </summary>
    public const int ONLY_ONE_MUSICP_LAYING = 10000;

    //-------------------------------------------------------------------

    /// <summary>
    /// 自己放技能
    /// </summary>
    public const int USE_SKILL_TYPE_MYSELF = 0;
    /// <summary>
    /// 宠物放技能
    /// </summary>
    public const int USE_SKILL_TYPE_PET = 1;

    //-------------------------------------------------------------------

    /// <summary>
    /// 最大的同屏内技能特效的数量
    /// </summary>
    public const int SCENE_MAX_SKILL_EFFECT_COUNT_VIEW = 30;

    //-------------------------------------------------------------------

    /// <summary>
    /// 通用的奖励状态
    ///---------初始状态,还没有达到领取条件
    /// </summary>
    public const int REWARD_STATUS_INIT = 0;

    /// <summary>
    ///---达到 可以领取
    /// </summary>
    public const int REWARD_STATUS_REWARD = 1;

    /// <summary>
    ///---已经领取
    /// </summary>
    public const int REWARD_STATUS_HAS_REARD = 2;

    //-------------------------------------------------------------------
    //布尔状态写法

    /// <summary>
    /// true
    /// </summary>
    public const int BOOLEAN_TRUE = 1;

    /// <summary>
    /// false
    /// </summary>
    public const int BOOLEAN_FALSE = 0;

    //活动状态

    /// <summary>
    /// 即将开启
    /// </summary>
    public const int ACTIVITY_WILL_OPEN = 0;

    /// <summary>
    /// 即将开始
    /// </summary>
    public const int ACTIVITY_WILL_START = 1; 

    /// <summary>
    /// 真正进行中
    /// </summary>
    public const int ACTIVITY_REAL_PROGRESS = 2;

    /// <summary>
    /// 即将关闭
    /// </summary>
    public const int ACTIVITY_WILL_CLOSE = 3;

    /// <summary>
    /// 关闭
    /// </summary>
    public const int ACTIVITY_CLOSE = 4;

    /// <summary>
    /// 活动人数已满
    /// </summary>
    public const int ACTIVITY_LIMIT = 5; //活动人数已满
    
    //-------------------------------------------------------------------
    /// <summary>
    /// 充值类型元宝
    /// </summary>
    public const int RECHARGE_TYPE_YUANBAO = 1;//充值类型元宝

    //-------------------------------------------------------------------
    /// <summary>
    /// 充值类型卡充，不算任何福利
    /// </summary>
    public const int RECHARGE_TYPE_CARD = 2;//充值类型卡充，不算任何福利

    //-------------------------------------------------------------------
    /// <summary>
    /// 充值基金
    /// </summary>
    public const int RECHARGE_TYPE_FUND = 3;//充值类型成长基金

    //-------------------------------------------------------------------
    /// <summary>
    /// 充值天天返
    /// </summary>
    public const int RECHARGE_TYPE_DAILY_FUND = 4;//充值类型天天返

    //-------------------------------------------------------------------
    /// <summary>
    /// doing
    /// </summary>
    public const int LOGIN_ACTIVITY_STATUS_DOING = 1;
    //-------------------------------------------------------------------
    /// <summary>
    /// rewarding
    /// </summary>
    public const int LOGIN_ACTIVITY_STATUS_REWARDING = 2;

    //-------------------------------------------------------------------
    /// <summary>
    /// done
    /// </summary>
    public const int LOGIN_ACTIVITY_STATUS_DONE = 3;

    //-------------------------------------------------------------------
    public const byte OFFER_TASK_REFRESH_COMMON = 0x01;       //常规刷新

    //-------------------------------------------------------------------
    /// <summary>
    /// 一键刷新
    /// </summary>
    public const byte OFFER_TASK_REFRESH_ONE_KEY = 0x02;           //一键刷新

    //-------------------------------------------------------------------
    /// <summary>
    /// 资源尺寸
    /// </summary>
    public const int MAP_TILE_PHOTO_SIZE = 167;

    //-------------------------------------------------------------------
    /// <summary>
    /// 技能动画缩放
    /// </summary>
    public const float MAP_ANIMATION_SCALE = 65;

    //-------------------------------------------------------------------
    /// <summary>
    /// 人物buff缩放比例
    /// </summary>
    public const float BODY_BUFF_SCALE = 1;

    //-------------------------------------------------------------------
    /// <summary>
    /// 人物碰撞宽度，测试之用
    /// </summary>
    public const int MAP_BODY_CLIDER_WIDTH = 60;

    //-------------------------------------------------------------------
    /// <summary>
    /// RUN BG PREFIX
    /// </summary>
    public const string TAOIST_RUN_BG_PREFIX = "DL_people";
    /// <summary>
    /// Returned by loadingRunBg by career code.
    /// </summary>
    public const string MAGE_RUN_BG_PREFIX = "WS_people";
    public const string WARRIOR_RUN_BG_PREFIX = "ZS_people";
    //-------------------------------------------------------------------
    //-------------------------------------------------------------------

    /// <summary>
    /// 属性面板基础属性标题
    /// </summary>
    public const string PROPERTY_TITLE_BASE = "property_title_base";

    //-------------------------------------------------------------------
    /// <summary>
    /// 随机属性标题
    /// </summary>
    public const string PROPERTY_TITLE_RANDOM = "property_title_random";

    //-------------------------------------------------------------------
    /// <summary>
    /// 注灵属性标题
    /// </summary>
    public const string PROPERTY_ZHULING = "property_zhuling";

    //-------------------------------------------------------------------
    /// <summary>
    /// 强化等级属性标题
    /// </summary>
    public const string PROPERTY_TITLE_STRENGTHEN = "property_title_strengthen";

    //-------------------------------------------------------------------
    /// <summary>
    /// 激活属性
    /// </summary>
    public const string SUIT_ACTIVE_PROPERTIES = "suit_active_properties";

    //-------------------------------------------------------------------
    /// <summary>
    /// 套装
    /// </summary>
    public const string SUIT_LIST = "suit_list";

    //-------------------------------------------------------------------
    /// <summary>
    /// 宝石属性
    /// </summary>
    public const string MOSAIC_TITLE_STONE = "mosaic_title_stone";

    //-------------------------------------------------------------------
    /// <summary>
    /// 符文
    /// </summary>
    public const string EQUIP_GMESTONE_LIST = "equip_gmestone_list";
    
    //-------------------------------------------------------------------
    /// <summary>
    /// 幸运符提示语句
    /// </summary>
    public const string TIP_LUCKY = "tip_lucky";
    
    //-------------------------------------------------------------------
    /// <summary>
    /// 玩家标签偏移
    ///--------玩家名称高度
    /// </summary>
    public const float PLAYER_NAME_HEIGHT = 12;

    //-------------------------------------------------------------------
    /// <summary>
    ///--------公会名称
    /// </summary>
    public const float PLAYER_GUILD_NAME_HEIGHT = 21;

    //-------------------------------------------------------------------
    /// <summary>
    ///--------玩家血条
    /// </summary>
    public const float PLAYER_HP_BAR_HEIGHT = 0;

    //-------------------------------------------------------------------
    /// <summary>
    ///--------玩家称号
    /// </summary>
    public const float PLAYER_TITLE_HEIGHT = 0;

    /// <summary>
    /// ---------玩家护送时显示的标志
    /// </summary>
    public const float PLAYER_ESCORT_HEIGHT = 23;

    /// <summary>
    /// 加载界面所用叠背景图
    /// </summary>
    public const string CREATE_ROLE_LOADING_BG = "1010001";

    /// <summary>
    /// 幸运机活动时间
    /// </summary>
    public const int TIME_ACTIVITY_LUCKY_MACHINE = 20;

    /// <summary>
    /// 联盟战发起时间间隔
    /// </summary>
    public const float TEAM_BATTLE_CALL_INTERVAL = 30.0f;

    /// <summary>
    /// 货币类型
    /// </summary>
    public const string PLAYER_CURRENCY_COIN = "coin";
    /// <summary>
    /// Currency keys; the entries in CurrencyList below use these strings as their names.
    /// </summary>
    public const string PLAYER_CURRENCY_GOLD = "gold";
    public const string PLAYER_CURRENCY_BIND_GOLD = "bind_gold";
    public const string PLAYER_CURRENCY_EXP = "exp";
    public const string PLAYER_CURRENCY_DONATE = "donate";
    public const string PLAYER_CURRENCY_HONOR = "honor";

    public const string PLAYER_CURRENCY_CROSS_FIGHT_POINT = "cross_fight_point";
    public const string PLAYER_CURRENCY_GOD_ARMOR = "god_armor";
    public const string PLAYER_CURRENCY_GOD_WEAPON = "god_weapon";
    //pk荣誉
    public const string PLAYER_CURRENCY_PK_HONOR = "pk_honor";
    //杀戮值
    public const string PLAYER_CURRENCY_PK_VALUE = "pk_value";

    public const string PLAYER_CURRENCY_CURSE_VALUE = "curse_value";

    /// <summary>
    /// Color32 takes 0–255 channels and converts to the 0–1 Color scale when assigned; each quality
    /// has an up and a down color.
    /// </summary>
    public static Color QUALITY_BLUE_UP = new Color32(0,175,224, 255);
    public static Color QUALITY_BLUE_DOWN = new Color32(0,96,255, 255);
    public static Color QUALITY_PURPLE_UP = new Color32(255, 39, 208, 255);  
    public static Color QUALITY_PURPLE_DOWN = new Color32(221, 0, 254,255);
    public static Color QUALITY_YELLOW_UP = new Color32(254,148,0,255);
    public static Color QUALITY_YELLOW_DOWN = new Color32(254,53,61,255);

    /// <summary>
    /// A static string rather than a const, so it can be reassigned at run time.
    /// </summary>
    public static string FIRST_LOGIN_STAT = "FIRST_LOGIN_STAT";

    /// <summary>
    /// 获取人物职业描述
    /// </summary>
    /// <param name="career"></param>
    /// <returns></returns>
    public static string CAREER_NAME(int career)
    {
        // Career codes are 100, 200 and 300; 100 is matched through PARTY_DUNGEON_ALL_TEAM_INDEX,
        // whose value is 100. Any other code, including 0 and negative numbers, yields an empty
        // string rather than null.
        if (career == PARTY_DUNGEON_ALL_TEAM_INDEX)
        {
            return ConstValue.CAREER_WARRIOR;
        }
        else if (career == 200)
        {
            return CAREER_MAGE;
        }
        else if (career == 300)
        {
            return CAREER_TAOIST;
        }
        else
        {
            return string.Empty;
        }
    }

    //皮肤名称
    public static string loadingRunBg(int career)
    {
        // Uses the same code mapping as CAREER_NAME: 100 → WARRIOR_RUN_BG_PREFIX, 200 →
        // MAGE_RUN_BG_PREFIX, 300 → TAOIST_RUN_BG_PREFIX, and anything else → empty string.
        if (career == PARTY_DUNGEON_ALL_TEAM_INDEX)
        {
            return WARRIOR_RUN_BG_PREFIX;
        }
        else if (career == 200)
        {
            return MAGE_RUN_BG_PREFIX;
        }
        else if (career == 300)
        {
            return TAOIST_RUN_BG_PREFIX;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 获取品质对应的底图
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static string QualityBG(int quality)
    {
        // Qualities 2 and 3 have their own sprite names; every other value, including 0, 1 and
        // anything above 3, falls back to the default.
        if (quality == 2)
        {
            return "D_zs";
        }
        else if (quality == 3)
        {
            return "D_hs";
        }
        else
        {
            return "D_ls";
        }
    }

    /// <summary>
    /// Built once when ConstValue is first used; each entry pairs a currency key with a value-type
    /// code, a goods id and the matching property update type. The list is static and mutable, so
    /// additions made at run time are seen by every reader.
    /// </summary>
    public static List<CurrencyData> CurrencyList = new List<CurrencyData>
    {
        new CurrencyData(PLAYER_CURRENCY_COIN, 1, 299990, PlayerProperty.IntPropertyUpdateType.coin),
        new CurrencyData(PLAYER_CURRENCY_GOLD, 3, 299992, PlayerProperty.IntPropertyUpdateType.gold),
        new CurrencyData(PLAYER_CURRENCY_BIND_GOLD, 4, 299993, PlayerProperty.IntPropertyUpdateType.bind_gold),
        new CurrencyData(PLAYER_CURRENCY_EXP, 6, 299994, PlayerProperty.IntPropertyUpdateType.exp),
        new CurrencyData(PLAYER_CURRENCY_DONATE, 9, 299996, PlayerProperty.IntPropertyUpdateType.donate),
        new CurrencyData(PLAYER_CURRENCY_CROSS_FIGHT_POINT, 16, 299988, PlayerProperty.IntPropertyUpdateType.cross_fight_point),
        new CurrencyData(PLAYER_CURRENCY_GOD_ARMOR, 18, 299986, PlayerProperty.IntPropertyUpdateType.god_armor),
        new CurrencyData(PLAYER_CURRENCY_GOD_WEAPON, 19, 299966, PlayerProperty.IntPropertyUpdateType.god_weapon),
        new CurrencyData(PLAYER_CURRENCY_PK_HONOR, 20, 299987, PlayerProperty.IntPropertyUpdateType.pk_honor)
    };
}

/// <summary>
/// Plain holder for one CurrencyList entry; the constructor copies its four arguments into the
/// public fields one for one, without checking them.
/// </summary>
public class CurrencyData
{
    public string currencyName;
    public int currencyValueType;
    public int currencyGoodsId;
    public PlayerProperty.IntPropertyUpdateType propertyUpdateType;
    public CurrencyData(string _currencyName, int _currencyValueType, int _currencyGoodsId, PlayerProperty.IntPropertyUpdateType _propertyUpdateType)
    {
        currencyName = _currencyName;
        currencyValueType = _currencyValueType;
        currencyGoodsId = _currencyGoodsId;
        propertyUpdateType = _propertyUpdateType;
    }
}

/// <summary>
/// Connection settings, session state and platform-dependent asset paths. The const values are
/// fixed when callers are compiled, while the static fields hold state that code updates while the
/// game runs.
/// </summary>
public class GameConfig
{
    //链接
    public const bool IS_DEBUG = true;

    public const string IP = "192.168.1.90";
    public const int PORT = 8301;
    public const string HOST = "http://192.168.1.22/uproject/";
    public const string CFG = "/config.xml";

    /// <summary>
    /// gm调试
    /// </summary>
    public const bool isOpenGM = false;

	public static string KeyTicket = string.Empty;
	/// <summary>
	/// Null until something assigns the selected server.
	/// </summary>
	public static NetProtocol.ServerInfo nServerInfo = null;
	public static bool nIsGameBegin = false;
	
    public static bool ENABLE_AUTO_ATK = false;
	
	public static string GameVersion = "201507201940";
	
	public const bool isShowFPS = false;
    /// <summary>
    /// 玩家渲染层级的基础的位置
    /// </summary>
    public static int playerStartDepth = 100;

    /// <summary>
    /// 角色资源总路径
    /// </summary>
    public static string playerViewCfg = "Atlas/Avatar/";

    /// <summary>
    /// socket是否已连接
    /// </summary>
    public static bool isSocketConnect = false;

    //资源文件的变量
    public static string CACHE_ASSETS_PATH
    {
        // Persistent per-user storage with a trailing slash, so file names can be appended
        // directly.
        get {
            return Application.persistentDataPath + "/";
        }
        
    }

    public static string ASSET_PATH_PREFIX
    {
        get {
            // Folder name for the running platform: Android and iPhone players get their own
            // names, and every other platform, the editor included, gets the third.
            if (Application.platform == RuntimePlatform.Android)
            {
                return "android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "ios";
            }
            else
            {
                return "pc";
            }
        }
        
    }
    /// <summary>
    /// assetbundle文件的路径
    /// </summary>
    public static string DATA_PATH_EX
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android) 
            {
                
            return "jar:file://" + Application.dataPath + "!/assets/"+ASSET_PATH_PREFIX+"/";
            }
            
            else if (Application.platform == RuntimePlatform.IPhonePlayer) 
            {
                return "file:///" + Application.dataPath + "/Raw/" + ASSET_PATH_PREFIX + "/" ;
            }
            else {
                return "file://"+Application.dataPath + "/StreamingAssets/" + ASSET_PATH_PREFIX + "/";
            }
        }
    }
    /// <summary>
    /// assetbundle文件的路径
    /// </summary>
    public static string DATA_PATH
    {
        // Like DATA_PATH_EX but without the platform folder. On iPhone it returns a plain file
        // path with no scheme, unlike the other two platforms.
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {

                return "jar:file://" + Application.dataPath + "!/assets/" ;
            }

            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return Application.dataPath  + "/Raw/";
            }
            else
            {
                return "file://" + Application.dataPath + "/StreamingAssets/";
            }
        }
    }

    //显示管理先关变量
    /// <summary>
    /// (当前帧数,服务器会返回),每秒的帧数
    /// </summary>
    public static int FRAME_RATE = 30;

    /// <summary>
    /// 一帧所用的秒数,每个image的渲染时间间隔
    /// </summary>
    public static float ONE_FRAME_TIME = 1f / FRAME_RATE;

    /// <summary>
    /// 摇杆所控制的移动速度
    /// </summary>
    public static float JOY_SPEED = 12;

    /// <summary>
    /// 无敌buff
    /// </summary>
    public static long INVISIBLE_BUFF_ID = 1005;

    /// <summary>
    /// 冰冻buff
    /// </summary>
    public static long FREEZEN_BUFF_ID = 1006;

    /// <summary>
    /// 召唤buff
    /// </summary>
    public static long SUMMON_BUFF_ID = 1007;

    /// <summary>
    /// 地图定位变量
    /// </summary>
    public const float MAP_GRID_SIZE = 0.09375f;

    /// <summary>
    /// 地图摄像机最大视野范围
    /// </summary>
    public static float MAX_VIEW_PORT = 10;

    public const string PAY_URL = "http://192.168.1.28:8080/xpay/pay/alipay/req_pay.do?";

    public static string loginPlayerName;
    /// <summary>
    /// Zero until a login assigns the real ids.
    /// </summary>
    public static int loginPlayerID = 0;
    public static int loginAccountID = 0;

    public static string accountName;

    public static int yellowNameLimit = 50;
    public static int redNameLimit = 299;
    
    /// <summary>
    /// 判断是法师
    /// </summary>
    public static bool isMagic
    {
        get
        {
            // True only for the two id values 12 and 14.
            return loginPlayerID == 12 || loginPlayerID == 14;
        }
    }

    public static string PLATFORM_NOTICE = string.Empty;//平台公告

}

/// <summary>
/// Shared keys and small enums. The string constants forward values defined in other classes, which
/// is possible only because those are also compile-time constants.
/// </summary>
public class Global
{
    public const string SCENE_INITED = GameEvent.SCENE_INITED, UPDATE_BTN_CALL_STATUS = GameEvent.UPDATE_BTN_CALL_STATUS, UPDATE_SELECT_DUNGEON_TEAM_INFO = GameEvent.UPDATE_SELECT_DUNGEON_TEAM_INFO, UPDATE_PARTY_DUNGEON_TARGET = GameEvent.UPDATE_PARTY_DUNGEON_TARGET, UPDATE_INVITE_PLAYER_INFO = GameEvent.UPDATE_INVITE_PLAYER_INFO, TEAM_CHANGE = RedPointConstant.TEAM_CHANGE;
    public const string PARTY_INFO_UDPATE = PartyNotes.PARTY_INFO_UDPATE, PARTY_CREATE_OR_ADD = PartyNotes.PARTY_CREATE_OR_ADD, PARTY_MEMBER_HP_UDPATE = PartyNotes.PARTY_MEMBER_HP_UDPATE, PARTY_MEMBER_INFO_UPDATE = PartyNotes.PARTY_MEMBER_INFO_UPDATE, PARTY_NEAR_PLAYER_LIST_UPDATE = PartyNotes.PARTY_NEAR_PLAYER_LIST_UPDATE, PARTY_NEAR_PLAYER_SENCE_POSITION_UPDATE = PartyNotes.PARTY_NEAR_PLAYER_SENCE_POSITION_UPDATE;
    public enum OpenActivitysStatus { None = 0, Reward = 1, Received = 2 } // a reward's status: 1 = can be claimed (NewVitalityPanel ranks it first)
    /// <summary>
    /// Byte forms of true and false, 1 and 0.
    /// </summary>
    public const byte BOOL_TRUE = 0x01;
	public const byte BOOL_FALSE = 0x00;
    
    /// <summary>
    /// Kinds of data change, from none (0) through Delete (4).
    /// </summary>
    public enum DataUpdate
    {
        none = 0,
        All = 1,
        Add = 2,
        Modify = 3,
        Delete = 4
    }


    /// <summary>
    /// Names passed where Unity expects layer names; they must match the project's layers exactly,
    /// including the space in the built-in "Ignore Raycast" layer, which the identifier writes with
    /// an underscore.
    /// </summary>
    public struct LayerType
    {
        public const string Default = "Default";
        public const string TransparentFX = "TransparentFX";
        public const string Ignore_Raycast = "Ignore Raycast";
        public const string Water = "Water";
        public const string Road = "Road";
        public const string Target = "Target";
        public const string UI = "UI";
    }

	/// <summary>
	/// Tag names that must match the tags defined in the project, letter case included.
	/// </summary>
	public struct Tags
	{
		public const string Map = "Map";
		public const string Layer = "Layer";
		public const string Tile = "Tile";
		public const string Overlay = "Overlay";
		public const string UICamera2D = "UICamera2D";
		public const string UICamera3D = "UICamera3D";
		public const string LoginCamera = "LoginCamera";
	}
}
