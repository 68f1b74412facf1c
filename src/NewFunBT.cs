/*
 * Task-shortcut button. setFun stores a task id, a panel name, a function name and a close
 * parameter. A click schedules a callback through DelayCallManager. That callback either starts
 * auto-fighting or opens the stored panel. It then selects the vitality type in the task shortcut
 * list when that list exists, cancels path guidance, raises UPDATE_VITALITY_INFO and records the
 * id as the active task. Auto-fighting starts in place on an outdoor map; otherwise it starts
 * after a scene change to the map that getMaxOutdoorMapInfo returns.
 */
using UnityEngine;
using Config;
using PrireLin.Managers;
using System;
using NetProtocol;
using PureMVC.Patterns;
public class NewFunBT : MonoBehaviour
{
    private string nUiName;
    private string nFunName;
    public UIButton nOnClick;
    private CloseParam _closeParam;

    private bool isKillMonster;
    private int id;

    SceneTemplate scene;

    static Action cdx;

    void Start()
    {
        // Hooks clicks on the UIEventListener of nOnClick. setFun must run before the first click,
        // because the handler reads only the fields that setFun fills.
        Pool.GetComponent<UIEventListener>(nOnClick).onClick = newOnClick;
    }

    /// <summary>
    /// Only stores the values; nothing happens until a click. _isKillMonster true makes the click
    /// start fighting instead of opening the panel named by name.
    /// </summary>
    public void setFun(int _id, string name, string FunName, CloseParam closeParam, bool _isKillMonster = false)
    {
        this.id = _id;
        _closeParam = closeParam;
        this.nUiName = name;
        this.nFunName = FunName;

        this.isKillMonster = _isKillMonster;
    }
    public void setTaskType()
    {
    }

    void newOnClick(GameObject go)
    {
        ClickTask(go);
    }

    void ClickTask(GameObject go)
    {
        DelayCallManager.Instance().AddDelay(
           new DelayCallManager.MsgCallback
           (
            delegate(System.Object msg)
            {
                if (isKillMonster)
                {
                    ClickKillMonstr();//直接开始杀怪
                }
                else
                {
                    ManagerTemplate<UIManager>.instance.ShowUIPanel(nUiName, true, nFunName, 0, _closeParam, 100);
                }
                if (TaskShortcutInfo.Instance() != null)
                {
                    TaskShortcutInfo.Instance().OnUpdateSelectTaskType((int)TaskShortcutInfo.LiveType.Vitality, true);
                }
                ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
                PrireLin.Managers.EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_VITALITY_INFO");
                ManagerTemplate<TaskManager>.instance.ActiveTaskID = id;
            }
           ), null, 2, true, false, true
        );

    }
    void ClickKillMonstr()
    {
        // The outdoor check reads the scene type of the current map. An outdoor map needs no
        // travel, so auto attack is switched on at once.
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == (byte)E_SceneType.SceneOutdoor)
        {
            TipsManager.ShowOTTip("curSceneOutdoor");
            FightManager.SetAutoATKState();
        }
        else
        {
            scene = ManagerTemplate<MapSceneManager>.instance.getMaxOutdoorMapInfo();
            if (scene != null)
            {
                
                // Auto attack is switched on in the scene-change callback, so it starts only after
                // the player arrives on the outdoor map.
                System.Action callback = delegate()
                {
                    FightManager.SetAutoATKState();
                };
                ManagerTemplate<PlayerManager>.instance.ChangeScene(scene.sceneId, callback);
            }
            else
            {
                TipsManager.ShowOTTip("cantGoToSceneOutdoor");
            }
        }
    }
}
