/*
 * In-scene manor war HUD with a quit button that asks for confirmation and a countdown that shows
 * only during the prepare stage. While the component is enabled, stage changes arrive through the
 * stage-completion event. UpdateStageInfo either starts a once-per-second repeat of
 * UpdateRemainTime or cancels all invokes and hides the countdown. OnDisable cancels the repeat
 * and removes the event listener.
 */
using UnityEngine;
using PrireLin.Managers;

public class ManorWarSceneFunction : MonoBehaviour
{
    public UIButton btnQuitMap;
    public UILabel TxtCountDown;
    public GameObject CountDownObj;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnQuitMap).onClick = OnClickbtnQuitMap;
    }

    private void OnStageChanged(params object[] args)
    {
        UpdateStageInfo();
    }

    private void OnEnable()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP", OnStageChanged);
        UpdateStageInfo();
    }

    private void OnDisable()
    {
        CancelInvoke();
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP", OnStageChanged);
    }

    private void UpdateStageInfo()
    {
        if (GuildManager.instance.manorStageInfo.stage == (int)GuildFightStage.StageType.STAGE_PREPARE)
        {
            CountDownObj.SetActive(true);
            // The first tick comes after one second, so the label keeps its previous text until
            // then.
            InvokeRepeating("UpdateRemainTime", 1f, 1f);  
        }
        else
        {
            CancelInvoke();
            CountDownObj.SetActive(false);
        }
    }

    private void UpdateRemainTime()
    {
        // Remaining seconds are the stage's end time minus the current server seconds. Once that
        // reaches zero or below, the repeat stops and the last text stays.
        long g_seconds = GuildManager.instance.manorStageInfo.time - TimeManager.instance.CurServerTimeSec();
        if (g_seconds > 0)
        {
            TxtCountDown.text = "[00ff00]" + TimeManager.RemainTimeToFormat(g_seconds) + "[-][f9d5a1]" + OTManager.Get("CAMPWAR_HEADER") + "[-]";
        }
        else
        {
            CancelInvoke();
        }
    }

    private void OnClickbtnQuitMap(GameObject go)
    {
        // Opens the shared confirm panel. OK sends the dungeon leave notification, and Cancel only
        // closes the panel.
        var p = UIManager.instance.ShowUIPanel("UI/Prefab/Common/ComfirmPanel", true, string.Empty, 0, null, 100, false).GetComponent<ComfirmPanel>();
        p._FunPanel("你要离开领地战吗？");
        p.OnCancelClicked = OnClickCancel;
        p.OnComfirmClicked = OnClickOK;
    }

    private void OnClickCancel()
    {
        UIManager.instance.CloseUIPanel("UI/Prefab/Common/ComfirmPanel", true);
    }

    private void OnClickOK()
    {
        PureMVC.Patterns.Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_BOSSHOME_LEAVE");
    }
}
