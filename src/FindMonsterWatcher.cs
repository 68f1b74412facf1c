/*
 * Sends the hero to a monster's spawn area and switches on auto-attack once there.
 * FindMonsterAndAttack records the target and enables the component. Update then changes scene if
 * needed, requests a path once, and checks each frame whether the hero stands in one of the area's
 * cells. Any USER_INPUT event disables it, leaving the target stored.
 */
using Config;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 寻找特定怪物组件，并且执行战斗操作（如果没有找到则寻路）
/// 用于任务系统和队伍系统
/// </summary>
public class FindMonsterWatcher : MonoBehaviour
{
    private int _monsterId;
    private int _sceneId;
    private Rect _monsterRect;
    private bool _isMoving;
    private static FindMonsterWatcher _instance;
    private List<Vector2> _rectList = new List<Vector2>();

    /// <summary>
    /// Created on first access as a component on the hero's GameObject, so that object must exist
    /// by then.
    /// </summary>
    public static FindMonsterWatcher instance
    {
        get
        {
            if(null == _instance)
            {
                _instance = PlayerManager.heroVO.gameObject.AddComponent<FindMonsterWatcher>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Stays idle until a target is set.
        enabled = false;

        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "USER_INPUT", OnUserInput);
    }

    void Update()
    {
        if (_monsterId > 0)
        {
            // The component is disabled during the scene change and re-enabled by
            // ChangeSceneSuccess.
            if (MapSceneManager.curMapID != _sceneId)
            {
                enabled = false;
                ManagerTemplate<PlayerManager>.instance.ChangeScene(_sceneId, ChangeSceneSuccess);
                ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
            }
            else
            {
                // Reaching any cell of the spawn area clears the target and hands over to
                // automatic attack.
                if (_rectList.Count > 0 && _rectList.FindIndex(e => e == PlayerManager.PlayerVO.curGridPos) != -1)
                {
                    _Reset();
                    FightManager.SetAutoATKState();
                    return;
                }

                // _isMoving keeps the path request to a single issue per search, while the arrival
                // check above still runs every frame.
                if (!_isMoving)
                {
                    _isMoving = true;
                    Vector2 gridPos = ManagerTemplate<TaskManager>.instance.GetMonsterPosByRect(_monsterRect, MapSceneManager.curMapID, ref _rectList);
                    // GetMonsterPosByRect refills the list, so the hero may already be standing
                    // inside the area.
                    if (_rectList.Count > 0 && _rectList.FindIndex(e => e == PlayerManager.PlayerVO.curGridPos) != -1)
                    {
                        _Reset();
                        FightManager.SetAutoATKState();
                        return;
                    }

                    ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
                    ManagerTemplate<FightManager>.instance.Reset();
                    // Movement starts after a delay of 2, and NAVIGATION_START follows after a
                    // further delay of 1 with the same grid position.
                    DelayCallManager.Instance().AddDelay(msgArg =>
                        {
                            Vector2 pos = (Vector2)msgArg;
                            ManagerTemplate<PathGuideManager>.instance.MoveToPosition((int)pos.x, (int)pos.y, true);
                            PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE");
                            DelayCallManager.Instance().AddDelay(msg =>
                                {
                                    PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "NAVIGATION_START", msg);
                                }, msgArg, 1);
                        }, gridPos, 2);
                }
            }
        }

    }

    void OnDestroy()
    {
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "USER_INPUT", OnUserInput);
    }

    public void ChangeSceneSuccess()
    {
        enabled = true;
    }

    /// <summary>
    /// 用户输入，停止当前操作
    /// </summary>
    /// <param name="args"></param>
    void OnUserInput(params object[] args)
    {
        enabled = false;
    }

    public void FindMonsterAndAttack(int monsterId)
    {
        Config.SceneTemplate sData = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
        // Scenes with canFly 0 refuse the search and show a tip.
        if (sData.canFly == 0)
        {
            TipsManager.ShowTip("当前场景不允许跳转！");
            return;
        }
        FightManager.CleanAutoATKState();
        _Reset();

        List<MonData> monData = ManagerTemplate<MonsterManager>.instance.getMonstersByMonID(monsterId);
        if (monData != null && monData.Count > 0)
        {
            _monsterId = monsterId;
            // Only the first spawn entry for the monster is used. With no entries, the watcher
            // stays reset and disabled.
            _sceneId = monData[0].sceneId;
            MonRange range = monData[0].range;
            _monsterRect = PathGuideManager.GetRectByRange(range);
            enabled = true;
        }
    }

    void _Reset()
    {
        enabled = false;
        _monsterId = 0;
        _sceneId = 0;
        _isMoving = false;
        _rectList.Clear();
    }
}
