/*
 * Shows a task-tracker entry for one daily escort type, chosen by isDailyEscorCommon, and guides
 * the player when it is clicked. SetInfo hides the entry unless the function is owned and
 * isTimeEnough is true. Show then writes a description taken from the escort config or from the
 * active cargo's next path node, and caches that text. Each frame, Update sets the title for
 * double-reward time and, while a cargo is active, appends the remaining time to the cached text.
 * A click opens the activity panel when there is no cargo; otherwise it sets the guide type and
 * sends the player to the relevant path NPC.
 */
using UnityEngine;
using Config;
using PrireLin.Managers;
using NetProtocol;

public class DailyEscortTaskView : MonoBehaviour {

    public UIButton btnDailyEscort;

    public UILabel label_title;
    public UILabel label_context;

    public UISprite sl;

    /// <summary>
    /// 是否为（情报的false--or--日常的true）
    /// </summary>
    public bool isDailyEscorCommon = true;

    /// <summary>
    /// Set only in the Show branches that load a config; Update changes the title only once this is
    /// non-null.
    /// </summary>
    private CfgDailyEscort dailyEscortCfg;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnDailyEscort).onClick += ClickBtnDailyEscort;
    }

    void ClickBtnDailyEscort(GameObject go)
    {
        // The click is first forwarded to the shortcut panel when one exists.
        if (TaskShotcutInfoPos.Instance() != null)
        {
            TaskShotcutInfoPos.Instance().OnClickButton(go);
        }
        // The flag chooses which opened escort data this entry follows.
        DailyEscortInfo dailyEscortInfo = isDailyEscorCommon ? EscortManager.instance.OpendDailyEscort_common : EscortManager.instance.OpendDailyEscort_info;
        if (dailyEscortInfo != null)
        {
            // cargo_id 0 means no cargo, so the activity panel opens with argument "7" for common
            // or "9" for information, and the handler stops.
            if (dailyEscortInfo.cargo_id == 0)
            {
                UIManager.instance.ShowUIPanel("UI/Prefab/ExcitingAct/ExcitingActPanel", true, isDailyEscorCommon ? 7.ToString() : 9.ToString(), 0, null, 100, false);
                return;
            }
            EscortInfo curEscortInfo = EscortManager.instance.getCurEscortInfoById(dailyEscortInfo.cargo_id);
            if (curEscortInfo != null)
            {
                CfgSingleEscort singleCfg = TaskManager.instance.GetSingleEscortCfg(curEscortInfo.escort_id);
				// For an information escort below max quality, guiding happens only when progress
				// is above zero and inside the path; otherwise nothing happens.
				if(!isDailyEscorCommon && !EscortManager.instance.IsCurDailyEscortInfoMaxQualiyt)  //情报--正常情况
                {
                    if ((singleCfg.path.Count > curEscortInfo.progress) && curEscortInfo.progress > 0)
                    {
                        bool isSameInfo = false;
                        if (infoId != curEscortInfo.id || infoId == 0)
                        {
                            infoId = curEscortInfo.id;
                            if (curEscortInfo.id != 0)
                                isSameInfo = true;
                        }
                        // With the try-again flag set, the target is the previous node, so
                        // progress 2 uses path[1]; without it, the target is path[progress].
                        if (EscortManager.instance.shouldShowTryAgainPanel)
                        {
                            int npcid = singleCfg.path[curEscortInfo.progress - 1].npc;
                            NpcPosition npcPos = MapSceneManager.instance.getCurMapInfo().npc.Find((NpcPosition e) => { return e.npcDocId == npcid; });
                            if (npcPos != null)
                            {
                                // Distance is taken between the hero's path-grid node and the NPC
                                // position. Beyond 3, the player is guided there with the info
                                // click flag set; within 3, the refresh panel opens with the Wrong
                                // quality argument.
                                float distance = Vector2.Distance(MapSceneManager.PathGrid.GetNode(PlayerManager.heroVO.transform.position), new Vector2(npcPos.pos.x, npcPos.pos.y));
                                if (distance > 3f)
                                {
                                    EscortManager.instance.isCilckNpcByGulde_info = true;
                                    SetGuideType();
                                    NpcManager.instance.GuideToNPC(singleCfg.path[curEscortInfo.progress - 1].npc, singleCfg.path[curEscortInfo.progress - 1].scene);
                                }
                                else
                                    UIManager.instance.ShowUIPanel("UI/Prefab/DailyActivity/DailyEscort/RefreshDailyEscortPanel", false, ((int)DailyEscortInfoQualityType.Wrong).ToString());
                            }
                            else
                            {
                                // The NPC is not on the current map, so the guide goes through its
                                // scene.
                                SetGuideType();
                                NpcManager.instance.GuideToNPC(singleCfg.path[curEscortInfo.progress - 1].npc, singleCfg.path[curEscortInfo.progress - 1].scene);
                            }
                        }
                        else
                        {
                            SetGuideType();
                            NpcManager.instance.GuideToNPC(singleCfg.path[curEscortInfo.progress].npc, singleCfg.path[curEscortInfo.progress].scene);
                        }
                    }
                }
                else
                {
                    // A common escort, or an information escort at max quality, is guided to the
                    // node at the current progress.
                    SetGuideType();
                    NpcManager.instance.GuideToNPC(singleCfg.path[curEscortInfo.progress].npc, singleCfg.path[curEscortInfo.progress].scene);
                }
            }
        }
    }

    /// <summary>
    /// Clears auto task and movement before guiding, and records which escort type the guide
    /// belongs to.
    /// </summary>
    private void SetGuideType()
    {
        FightManager.CleanAutoTaskAndMove();
        EscortManager.instance.cacheGuildType = isDailyEscorCommon ? (int)GuildedType.daily_escort_common : (int)GuildedType.daily_escort_info;
    }

    string cachedContect = string.Empty;
    int infoId;
    bool isShowLeftTime;

    /// <summary>
    /// info.type, not isDailyEscorCommon, decides which function is checked; the entry is shown
    /// only when that function is owned and isTimeEnough is true.
    /// </summary>
    public void SetInfo(DailyEscortInfo info, bool isTimeEnough)
    {
        bool isCommon = info.type == (int)DailyEscortType.common;
        bool isOwnedFunction = PlayerManager.instance.CheckOwnFunction(isCommon ? (int)OwnFunction.day_escort_common : (int)OwnFunction.day_escort_info);
        bool isSerVerEnough = isOwnedFunction ? isTimeEnough : false;
        if (null != this.gameObject)
            this.gameObject.SetActive(isSerVerEnough);
        if (isSerVerEnough)
            Show(info, isCommon);
    }

    /// <summary>
    /// cargo.time is compared in Update with server time in seconds, so it acts as the countdown's
    /// end time.
    /// </summary>
    int failedTime = 0;

    void Show(DailyEscortInfo info, bool isCommonType)
    {
        switch (info.type)
        {
            case (int)DailyEscortType.common:   //若为日常押镖
            case (int)DailyEscortType.information:
                {
                    // Reset here so the countdown stays off unless an active cargo is found below.
                    failedTime = 0;
                    isShowLeftTime = false;
                    // No escort opened, or no cargo: show the prompt naming the start NPC from the
                    // type's config.
                    if (info.id == 0 || info.cargo_id == 0)  //未接取任务时的任务内容提示
                    {
                        int id = isCommonType ? (int)DailyEscortType.common : (int)DailyEscortType.information;
                        this.dailyEscortCfg = EscortManager.instance.GetOneCfgByType(id);
                        if (dailyEscortCfg != null)
                        {
                            NpcTemplate npcCfg = NpcManager.instance.getNpcData(dailyEscortCfg.npc);
                            if (npcCfg != null)
                            {
                                label_context.text = OTManager.Get("TASK_STATE_NONE_DESC", npcCfg.npcName);
                            }
                        }
                        break;
                    }
                    // With a cargo, the text follows its progress and the countdown is enabled;
                    // without one, the first escort of the daily config is used at index 0.
                    EscortInfo cargo = EscortManager.instance.GetEscortInfoByEscortId(info.escort_id);
                    CfgSingleEscort singleCfg = null;
                    if (cargo != null)
                    {
                        singleCfg = TaskManager.instance.GetSingleEscortCfg(cargo.escort_id);
                        failedTime = cargo.time;
                        isShowLeftTime = true;
                    }
                    else
                    {
                        this.dailyEscortCfg = EscortManager.instance.GetDailyEscortCfgById(info.id);
                        if (dailyEscortCfg != null)
                        {
                            singleCfg = TaskManager.instance.GetSingleEscortCfg(dailyEscortCfg.escorts[0].id);
                        }
                    }
                    if (singleCfg != null)
                    {
                        int index = 0;
                        if (cargo != null)
                        {
                            index = cargo.progress;
                        }
                        if (singleCfg.path.Count > index)
                        {
                            int npcId = singleCfg.path[index].npc;
                            NpcTemplate npcCfg = NpcManager.instance.getNpcData(npcId);
                            if (npcCfg != null)
                            {
                                // Information text uses DESC3 at the last NPC and DESC2 otherwise;
                                // common text always uses DESC1.
                                bool isLastNpc = EscortManager.instance.isLastNPC(3, npcCfg.npcDocId);
                                string key = isLastNpc ? "TASK_STATE_ACCESS_DESC3" : "TASK_STATE_ACCESS_DESC2";
                                label_context.text = OTManager.Get(!isCommonType ? key : "TASK_STATE_ACCESS_DESC1", npcCfg.npcName);
                            }
                        }
                    }
                    break;
                }
        }
        cachedContect = label_context.text;   //store the cache of the context value by language.
    }

    void Update()
    {
        // The title switches between the double and normal keys on every frame.
        if (this.dailyEscortCfg != null)
        {
            if (EscortManager.instance.IsEscortDouble)
            {
                label_title.text = OTManager.Get(isDailyEscorCommon ? "TASK_LITLE_ESCORT_COMMON2" : "TASK_LITLE_ESCORT_INFO2");
            }
            else
            {
                label_title.text = OTManager.Get(isDailyEscorCommon ? "TASK_LITLE_ESCORT_COMMON1" : "TASK_LITLE_ESCORT_INFO1");
            }
        }

        //让倒计时的数字和预制体label_context显示在同一行上
        if (isShowLeftTime)
        {
            // Remaining seconds: failedTime 1000 at server time 940 shows 60 with the sprite. At
            // zero or below, the sprite hides and the text keeps its last value.
            int tempTime = (int)(failedTime - TimeManager.instance.CurServerTimeSec());
            if (tempTime > 0)
            {
                this.sl.gameObject.SetActive(true);
                label_context.text = cachedContect + ColorConst.colorString05 + "（" + TimeTool.GetTimeStr(tempTime) + "）";
            }
            else
            {
                this.sl.gameObject.SetActive(false);
            }
        }
        else
        {
            this.sl.gameObject.SetActive(false);
        }
    }

}
