/*
 * Shows the path-guide panel while guided movement runs and offers a fly-kicks shortcut to the
 * current task's target scene. Awake wires the FlyKicks button, and Start then hides the panel.
 * The three guide methods show or hide the panel and keep TaskManager.isDoingCurActivity in step
 * with it.
 */
using UnityEngine;

public class PathFindingStateWatcher : MonoBehaviour {

     private UIButton _flyKicksButton;
    
    void Awake()
    {
        _flyKicksButton = UIUtil.GetChildByName<UIButton>(gameObject, "FlyKicks", true);
        UIEventListener.Get(_flyKicksButton.gameObject).onClick = OnClickFlyKicks;
    }
	// Use this for initialization
	void Start ()
    {
        OnStopPathGuide();
	}

    void OnEnable()
    {
        // This is re-evaluated on each enable, so the button follows the openstate config value;
        // only a value of 1 shows it.
        _flyKicksButton.gameObject.SetActive(ManagerTemplate<MapSceneManager>.instance.GetFlyKicksConfigByName("openstate") == 1);
    }

    void OnClickFlyKicks(GameObject go)
    {
        // The checks run in order, and the first one that fails shows its tip and stops the scene
        // change.
        if (ManagerTemplate<EscortManager>.instance.IsCurEscorting() == true)
        {
            TipsManager.ShowTip(5306);
            return;
        }
        if (ManagerTemplate<MapSceneManager>.instance.SceneCanFly((int)MapSceneManager.curMapID) == false)
        {
            TipsManager.ShowTip(590);
            return;
        }
        if (ManagerTemplate<TaskManager>.instance.CurrentTaskTypeCanUseFlyKicks() == false)
        {
            TipsManager.ShowTip(591);
            return;
        }
        long targetSceneId = ManagerTemplate<TaskManager>.instance.GetCurrentTaskTargetSceneId();

        ManagerTemplate<PlayerManager>.instance.TaskChangeScene((int)targetSceneId, null, null, true);
    }

    public void OnMiniMapPathGuide(params object[] args)
    {
        gameObject.active = true;
        ManagerTemplate<TaskManager>.instance.isDoingCurActivity = true;
    }
    public void OnStopPathGuide(params object[] args)
    {
        gameObject.active = false;
        ManagerTemplate<TaskManager>.instance.isDoingCurActivity = false;
    }
    public void OnStartPathGuide(params object[] args)
    {
        // Starting only takes effect when there is an active task and auto attack is turned off.
        if (ManagerTemplate<TaskManager>.instance.ActiveTaskID > 0 && !FightManager.ENABLE_AUTO_ATK)
        {
            ManagerTemplate<TaskManager>.instance.isDoingCurActivity = true;
            gameObject.active = true;
        }
    }
}
