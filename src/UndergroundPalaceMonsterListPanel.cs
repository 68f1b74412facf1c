/*
 * Lists the current map's bosses with respawn countdowns. UpdatePage keeps only the bosses among
 * the scene's monsters and fills one pooled MonsterListTimeItem per boss, hiding any extras. Each
 * item reads its kill time from DungeonsManager and re-reads it on BOSS_INFO_UPDATE while enabled
 * and periodically from Update. It shows either a countdown or 存活. Clicking an item walks the
 * player to the boss area, or just closes the panel if the player is already inside it; a
 * SELECT_UNDERGROUP_BOSS event marks the chosen boss in every item.
 */
using System.Linq;
using UnityEngine;
using Config;
using System.Collections.Generic;
using PrireLin.Managers;
public class MonsterListTimeItem : MonoBehaviour
{
    private UILabel _txtBossName;

    private UILabel _txtTime;   // 确定boss死亡时间

    private UILabel _txtLv;     // 需要角色等级

    private UISprite _selectTag;// 右侧选中表情

    private UIButton _btnSelf;  // 选中按钮

    private MonData _monData;

    private long timeStamp;     // boss刷新时间

    private int index;          // 自动刷新 30帧刷新1次

    private int refreshIndex;   // 等待boss刷新 刷新次数

    private int monId;          // 怪物id

    void Awake()
    {
        _txtBossName = UIUtil.GetChildByName<UILabel>(gameObject, "txtBossName");
        _txtLv = UIUtil.GetChildByName<UILabel>(gameObject, "txtLv");
        _txtTime = UIUtil.GetChildByName<UILabel>(gameObject, "txtTime");

        _btnSelf = UIUtil.GetChildByName<UIButton>(gameObject, "btnSelf");
        _selectTag = UIUtil.GetChildByName<UISprite>(gameObject, "selectTag");
        _btnSelf.onClick.Add(new EventDelegate(OnClickSelf));
    }

    // 打开则开始监听
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so only enabled items react to boss updates.
        EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "BOSS_INFO_UPDATE", OnGetBossInfoUpdate);
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "BOSS_INFO_UPDATE", OnGetBossInfoUpdate);
    }

    void OnGetBossInfoUpdate(params object[] args)
    {
        // Re-reads the state of the same boss; UpdateItem must already have set _monData.
        UpdateItem(_monData);
    }

    public void UpdateItem(MonData monData)
    {
        _monData = monData;
        monId = _monData.index;

        int killTime = 0;
        // 判断怪物杀死时间是否存在
        if (ManagerTemplate<DungeonsManager>.instance.isKillBoss(monData.sceneId, monData.monid, out killTime))
        {
            _txtTime.color = ColorConst.color2;
            // A killed boss keeps its respawn time; an alive one gets 0 below, so UpdateState then
            // shows "存活".
            timeStamp = killTime;
        }
        else
        {
            _txtTime.color = ColorConst.color6;
            _txtTime.text = "存活";
            timeStamp = 0;
        }

        // Starting index above 30 makes the UpdateState call below redraw at once instead of
        // waiting about 30 frames.
        index = 100;
        refreshIndex = 0;
        UpdateState();
    }

    public void Select(int index)
    {
        // The tag shows only when this item's monster index equals the selected one; an item with
        // no data always hides it.
        if (_monData == null || _monData.index != index)
        {
            _selectTag.gameObject.SetActive(false);
        }
        else
        {
            _selectTag.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        if (_monData != null)
        {
            UpdateState();
        }
    }

    /// <summary>
    /// 计时
    /// </summary>
    private void UpdateState()
    {
        // 30帧刷新一次
        if (index++ > 30)
        {
            // index is compared before it is incremented, so after this reset to 0 the redraw
            // happens on every 32nd frame.
            index = 0;
            // 自动请求一次BOSS数据
            if (refreshIndex++ > 3)
            {
                // refreshIndex passes on the fifth redraw (0 to 3 fail, 4 passes), so the kill
                // state is re-read roughly every 160 frames. UpdateItem resets both counters.
                refreshIndex = 0;
                UpdateItem(_monData);
            }
            // Remaining respawn time against the server clock; for example, timeStamp 1000 at
            // server time 940 shows 60. An alive boss has timeStamp 0, so this is negative and the
            // else branch shows 存活.
            long time = timeStamp - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            // 杀死BOSS已存在
            if (time > 0)
            {
                _txtTime.color = ColorConst.color2;
                _txtBossName.text = _monData.name;
                _txtLv.text = _monData.lv.ToString();
                _txtTime.text = TimeManager.TimeFormat_Full(time);
            }
            else
            {
                _txtTime.color = ColorConst.color6;
                _txtBossName.text = _monData.name;
                _txtLv.text = _monData.lv.ToString();
                _txtTime.text = "存活";
            }
        }
    }

    // 处理事件
    private void OnClickSelf()
    {
        ManagerTemplate<FightManager>.instance.Reset();
        // The boss area comes from the current map. If the player's grid cell is inside it, no
        // pathing is needed.
        Rect rect = ManagerTemplate<MapSceneManager>.instance.getCurMapMonsterRect(_monData.monid);
        if (rect.Contains(PlayerManager.PlayerVO.curGridPos))
        {
            TipsManager.ShowTip("您已在此，开始击杀吧！");
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyActivity/UndergroundPalaceMonsterListPanel");
            return;
        }
        // Otherwise a point in the area is picked and path guiding starts before the panel closes.
        Vector2 v = ManagerTemplate<TaskManager>.instance.GetMonsterPosByRect(rect);
        ManagerTemplate<PathGuideManager>.instance.MoveToPosition((int)v.x, (int)v.y);
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyActivity/UndergroundPalaceMonsterListPanel");
    }
}
// 地宫宝藏 按钮列表
public class UndergroundPalaceMonsterListPanel : Panel
{   
	public TextureAssetLoader loader;
	
	private UIGrid _itemGrid;            // boss列表grid
    private UIButton _btnBackGround;     // 点击关闭

    public GameObject ItemPrefab;
    private MonData selectMondData;
    private UIButton btnGoto;
    private UIGrid dropGoodsGrid;
    private UISprite bossIcon;
    List<MonsterListTimeItem> _timeItems = new List<MonsterListTimeItem>();
    private List<CommonItemSlot>  itemSlotList = new List<CommonItemSlot>();
    /// <summary>
    /// UpdatePage clears this once a boss is already selected.
    /// </summary>
    private bool firstInit = true;
    protected override void _Awake()
    {
        _itemGrid = UIUtil.GetChildByName<UIGrid>(gameObject, "timeItemGrid");
        _btnBackGround = UIUtil.GetChildByName<UIButton>(gameObject, "imgZhezhao");
        btnGoto = UIUtil.GetChildByName<UIButton>(gameObject, "btnGoto");
        dropGoodsGrid = UIUtil.GetChildByName<UIGrid>(gameObject, "dropGoodsGrid");
        bossIcon = UIUtil.GetChildByName<UISprite>(gameObject, "bossIcon");
		
        _btnBackGround.onClick.Add(new EventDelegate(OnClickClose));
        EventManager.instance.AddEventListener(EventManager.instance, "SELECT_UNDERGROUP_BOSS", SelectBoss);
    }

    protected override void _OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "SELECT_UNDERGROUP_BOSS", SelectBoss);
    }

    void OnClickClose()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }

    protected override void _OnEnable()
    {
        UpdatePage();
    }

    private void UpdatePage()
    {
        if (selectMondData != null)
        {
            firstInit = false;
        }
        // Only the bosses stay in the list.
        List<MonData> allMonsterList = ManagerTemplate<MonsterManager>.instance.GetMonstersBySceneId(MapSceneManager.curMapID);
        allMonsterList.RemoveAll(item => item.type !=ConfigGroup.MON_TYPE_BOSS);
        for (int i = 0; i < allMonsterList.Count; i++)
        {
            MonsterListTimeItem item = null;
            // Items are pooled by index: existing ones are reused, and new ones are instantiated
            // from ItemPrefab and parented to the grid.
            if (_timeItems.Count > i)
            {
                item = _timeItems[i];
            }
            else
            {
                GameObject go = Instantiate(ItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;

                if (go == null)
                {
                    // A failed copy or a missing component skips this boss.
                    continue;
                }

                item = go.GetComponent<MonsterListTimeItem>();

                if (item == null)
                {
                    continue;
                }

                UIUtil.AddChild(this._itemGrid.transform, go.transform);
                _timeItems.Add(item);
            }
            item.gameObject.SetActive(true);
            item.UpdateItem(allMonsterList[i]);
            // The first boss listed becomes the default selection when none is set, and later
            // updates keep that selection.
            if(selectMondData == null){
                selectMondData = allMonsterList[i];
            }
        }
        // Items beyond the boss count are hidden, not destroyed.
        for (int i = allMonsterList.Count; i < _timeItems.Count; i++)
        {
            _timeItems[i].gameObject.SetActive(false);
        }
        _itemGrid.Reposition();
    }
    
    /// <summary>
    /// args[0] must be a MonData. The listener is added in _Awake and _OnDestroy removes
    /// it.
    /// </summary>
    private void SelectBoss(params object[] args)
    {
        selectMondData = (MonData)args[0];
        SelectBoss();
    }

    /// <summary>
    /// Each item shows or hides its tag by the selected monster index, so selectMondData must be
    /// set.
    /// </summary>
    private void SelectBoss()
    {
        for (int i = 0; i < _timeItems.Count; i++)
        {
            _timeItems[i].Select(selectMondData.index);
        }
    }
}
