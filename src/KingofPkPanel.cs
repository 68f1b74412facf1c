/*
 * Drives the status panel for the King PK map. It shows or hides itself and the quit button
 * depending on MapSceneManager.IsInKingPKScene. Each time UpdateTime runs, it rebuilds a
 * countdown, death count and point summary from DungeonsManager's PK responses. The quit button
 * opens the shared DungeonScenePlane confirmation dialog. UpdateTime can cancel its own repeating
 * Invoke and deactivate the panel, and OnDisable hides the quit button again until OnEnable shows
 * it on re-entering the scene.
 */
using UnityEngine; 
using NetProtocol;
using Config;

public class KingofPkPanel : MonoBehaviour
{
    public UIButton btnQuitMap;
    private GameObject go;
    public GoldenMineInfo goldenMineInfo;
    private long serverTime;
    private int time;
    private Transform parent;
    private long timeSpan;
    /// <summary>
    /// Set once the fight-stage tip has been shown, so that tip appears only once per panel
    /// instance; nothing in this class clears it.
    /// </summary>
    private bool fightStatus = false;

    void Start()
    {
        // Replaces any previous onClick delegate on the quit button's UIEventListener.
        Pool.GetComponent<UIEventListener>(btnQuitMap).onClick = OnClickbtnMap;
    }

    /// <summary>
    /// 初始化王者争锋panel
    /// </summary>
    public void SetKingOfPkPanel()
    {
        
        // Outside the King PK scene this method does nothing, leaving the panel's active state as
        // it was.
        if (MapSceneManager.IsInKingPKScene)
        {
            gameObject.SetActive(true);
            // Passes the local player's own view; SetAllPlayerPanel makes the same call for every
            // child under that view's parent.
            SetPlayerPanel(PlayerManager.PlayerView.transform);
            SetLeftStatus();
        }
    }
    /// <summary>
    /// 退出化成王者争锋panel
    /// </summary>
    public void GetOutOfPanel()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置单个player的panel
    /// </summary>
    /// <param name="child"></param>
    public void SetPlayerPanel(Transform child)
    {
    }
    void SetKingOfPk()
    {
        parent = PlayerManager.PlayerView.transform.parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            PlayerView item = child.GetComponent<PlayerView>();
        }
    }

    /// <summary>
    /// 设置全体player的panel
    /// </summary>
    public void SetAllPlayerPanel()
    {
        // Walks every child of the local player view's parent, which includes the local player
        // view itself.
        parent = PlayerManager.PlayerView.transform.parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            SetPlayerPanel(child);
        }
    }

    public void SetHonor(MapPlayerPkHonorChangeResp mapPlayerPkHonorChangeResp)
    {
    }
    void SetLeftStatus()
    {
        
    }
    /// <summary>
    /// 更新地图剩余时间
    /// </summary>
    void UpdateTime()
    {
        // Hides the quit button once the scene has been left, but the text refresh below still
        // runs.
        if (!MapSceneManager.IsInKingPKScene)
        {
            btnQuitMap.gameObject.SetActive(false);
        }
        //剩余时间
        timeSpan = ManagerTemplate<DungeonsManager>.instance.pkSceneStageResp.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        // With no player-count response the only check is expiry: at zero or below, tip 4763 is
        // shown, the repeating call is cancelled by name and the panel hides itself, though the
        // rest of this pass still writes the text.
        if (ManagerTemplate<DungeonsManager>.instance.pkScenePlayerCountResp == null)
        {
            if(timeSpan<=0)
            {
                TipsManager.ShowTip(4763);
                CancelInvoke("UpdateTime");
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            // With a player-count response, stage 2 shows tip 4771 on the first such pass only.
            if (ManagerTemplate<DungeonsManager>.instance.pkSceneStageResp.stage == 2 && !fightStatus)
            {

                TipsManager.ShowTip(4771);
                fightStatus = true;
            }
        }
        //更新剩余时间
        
        if(timeSpan >=0)
        {
            // Stage 1 labels the countdown as time until the activity starts; any other stage
            // labels it as time until it ends.
            if (ManagerTemplate<DungeonsManager>.instance.pkSceneStageResp.stage == 1)
            {
                // This assignment replaces the previous pass's text, and every later line in the
                // method appends to it, so it must stay first.
                goldenMineInfo.context.text = ColorConst.colorStringA + "活动开始：[-] " + ColorConst.colorString06 + TimeManager.TimeFormat_Full(timeSpan) + "\n";
            }
            else
            {
                goldenMineInfo.context.text = ColorConst.colorStringA + "活动结束：[-] " + ColorConst.colorString06 + TimeManager.TimeFormat_Full(timeSpan) + "\n";
            }
        }
        else
        {
            // A negative remaining time is shown as a fixed 00:00:00 instead of being formatted.
            goldenMineInfo.context.text = ColorConst.colorStringA + "活动结束：[-] " + ColorConst.colorString06 + "00:00:00[-]\n";
        }
          

        //更新死亡次数
        if (ManagerTemplate<DungeonsManager>.instance.pkSceneStatus != null)
        {
            goldenMineInfo.context.text += ColorConst.colorStringA + "死亡次数：[-] " + ColorConst.colorStringC + ManagerTemplate<DungeonsManager>.instance.pkSceneStatus.death + "[-]\n";
            // The point cap of the current layer, shown as current/cap, for example 30/100 for 30
            // points on a layer worth 100.
            int maxPoint = ManagerTemplate<DungeonsManager>.instance.getPkDataByLayer(ManagerTemplate<DungeonsManager>.instance.pkSceneStatus.layer).point;
            //当层积分
            goldenMineInfo.context.text += ColorConst.colorStringA + "当层积分：[-] " + ColorConst.colorStringC + ManagerTemplate<DungeonsManager>.instance.pkSceneStatus.point + "/" + maxPoint + "[-]\n";
            //总积分
            goldenMineInfo.context.text += ColorConst.colorStringA + "   总积分：[-] " + ColorConst.colorStringC + ManagerTemplate<DungeonsManager>.instance.pkSceneStatus.total_point + "[-]";
        }
        else
        {
            //死亡次数：如果不是从会话连接打开场景，那么玩了死亡次数就是0
            goldenMineInfo.context.text += ColorConst.colorStringA + "死亡次数：[-] " + ColorConst.colorStringC + "0\n";
            //当前积分：如果不是从会话连接打开场景，积分还是0
            goldenMineInfo.context.text += ColorConst.colorStringA + "当层积分：[-] " + ColorConst.colorStringC + "0";
        }

    }
    /// <summary>
    /// 离开地图按钮，弹出操作确认框
    /// </summary>
    /// <param name="go"></param>
    void OnClickbtnMap(GameObject go)
    {
        // Opens the shared dungeon dialog, then fetches the same instance by path to configure it.
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonScenePlane");

        DungeonScenePlane dungeonScenePlane = (DungeonScenePlane)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
        // Only if the panel was found is it tagged with the KINGOFPK marker, given the
        // leave-warning text on its Label child, and switched to its quit view.
        if (dungeonScenePlane)
        {
            dungeonScenePlane.openFromKingOfPk = "KINGOFPK";
            dungeonScenePlane.nQuitPanel.transform.Find("Label").GetComponent<UILabel>().text = "[f9d5a1]中途离开将失去全部[20ff00]荣誉奖励，\n\n[f9d5a1]请您确定是否要离开活动场景？";
            dungeonScenePlane.ShowQuitPanel();
        }
    }
    void OnEnable()
    {
        // On entering the King PK scene, the main menu's sub-menu group is hidden and the quit
        // button shown.
        if (MapSceneManager.IsInKingPKScene)
        {
            ManagerTemplate<UIManager>.instance.MainMenuUI.subMenuGroup.gameObject.SetActive(false);
            btnQuitMap.gameObject.SetActive(true);
        }
            
    }
    void OnDisable()
    {
        // Hides the quit button whenever the panel goes inactive, then runs the panel's own exit
        // path.
        btnQuitMap.gameObject.SetActive(false);
        GetOutOfPanel();
    }
}
