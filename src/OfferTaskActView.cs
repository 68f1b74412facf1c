/*
 * Fills the activity card for the daily offer task and routes the enter button to the right guide.
 * setInfo reads the level gate, task state and activity config, and writes the open times,
 * remaining attempts and reward slots. It also caches taskInfo, resp and dailyOffer for
 * OnClickEnter. OnClickEnter acts only at or above the opening level and closes the
 * exciting-activities panel. It then walks to the offer NPC, guides to a running task (changing
 * scene first when needed), or guides to accepting or finishing the task.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

public class OfferTaskActView : UIViewBase
{
    public GameObject tempItemPos;
    public GameObject nTipPos;
    public UIButton btnEnter;
    public UILabel activityTime;
    public UIButton ruleBtn;
    public Transform ruleTipPos;
    public UILabel lvLimited;
    public UILabel txtDesc;
    public UILabel txtTimes;
    public UILabel txtTimesTitle;
    public GameObject timesObj;
    public GameObject descObj;
    /// <summary>
    /// Level from the function-open table, read in Awake so it is set before setInfo and the enter
    /// button use it.
    /// </summary>
    private int openLv = 0;
    private NetProtocol.TaskInfo taskInfo;
    private NetProtocol.DailyOfferTaskInfoResp resp;
    private Config.CfgDailyOffer dailyOffer;
    List<CommonItemSlot> mCommonItemSlot = new List<CommonItemSlot>();
    
    void Awake()
    {
        openLv = PlayerManager.instance.GetFmOpenLv(101);
    }
    
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick = OnClickEnter; 
    }
    
    public void OnClickEnter(GameObject obj)
    {
        if (PlayerManager.me.lv >= openLv)
        {            
            Panel exciting = UIManager.instance.getPanel("UI/Prefab/ExcitingAct/ExcitingActPanel");
            if (exciting != null)
            {
                UIManager.instance.CloseUIPanel(exciting,false);
            }
            if (taskInfo == null)
            {//今天的任务已经完成了
                // Guides to the NPC only when both the server response and the level config were
                // cached by setInfo.
                if (resp != null && dailyOffer != null)
                    NpcManager.instance.GuildToNpc(dailyOffer.npc);
            } else if (taskInfo.status == TaskStatus.COMPLETE_WITHOUT_MINUS)
            {//此任务完成，去领取
                NpcManager.instance.GuildToNpc(dailyOffer.npc);
            } 
            else if (taskInfo.status == (int)TaskManager.TaskState.INPROGRESS)
            {//进入打怪，得先处理场景切换            
                TaskManager.instance.ActiveTaskID = taskInfo.id;
                // The first target decides the scene; an unknown monster stops here without any
                // guidance.
                Config.MonData mon = MonsterManager.instance.getMonsterByMonID(taskInfo.target[0].id);
                if (mon == null)
                    return;
                if (MapSceneManager.curMapID == mon.sceneId) 
                {//已经在目标地图上了,直接下发指引
                    TaskManager.instance.GuideToTask(taskInfo);
                }
                else
                {//切换场景后，下发指引
                    // Guidance waits for the scene-change callback, which clears the auto-attack
                    // state before guiding.
                    System.Action callBack = () => 
                    {
                        FightManager.CleanAutoATKState();
                        TaskManager.instance.GuideToTask(taskInfo);
                    };                    
                    PlayerManager.instance.TaskChangeScene(mon.sceneId, callBack);
                }
            }
            else
            {//领取任务或者完成任务                    
                TaskManager.instance.GuideToTask(taskInfo);
            }
        }
    }

    private void OnShowRule(GameObject obj)
    {
        TextTip.show((int)Const.Tips.WORLD_BOSS_INTRO);
    }

    public void setInfo()
    {
        if (PlayerManager.me.lv < openLv)
        {
            // Below the opening level the label uses colorStringA and the button is disabled; at
            // or above it, the button is enabled.
            lvLimited.text = ColorConst.colorStringA + openLv + "级";
            btnEnter.isEnabled = false;
        }
        else
        {
            lvLimited.text = ColorConst.colorString05 + openLv + "级";
            btnEnter.isEnabled = true;
        }

        taskInfo = TaskManager.instance.getOfferTask();
        resp = TaskManager.instance.dailyOfferTaskResp;
        Config.CfgDailyActivity activityCfg = EscortManager.instance.getDailyActivityCfgById(8);
        {
            activityTime.text = string.Empty;
            if (activityCfg.time != null && activityCfg.time.Count > 0)
            {
                for (int i = 0; i < activityCfg.time.Count; i++)
                {
                    // Times are stored as HHMM and converted to minutes since midnight. Example:
                    // 1330 becomes 13 * 60 + 30 = 810.
                    int beginTime = activityCfg.time[i].openTime / 100 * 60 + activityCfg.time[i].openTime % 100;
                    int endTime = activityCfg.time[i].closeTime / 100 * 60 + activityCfg.time[i].closeTime % 100;

                    string color;
                    color = ColorConst.colorString05;
                    activityTime.text += color + TimeTool.GetTimeStr(beginTime) + "-" + TimeTool.GetTimeStr(endTime) + "  [-]";
                }
            }
            else
            {
                // With no time ranges configured, the label shows the all-day text instead.
                activityTime.text = ColorConst.colorString05 + "全天开放";
            }
        }

        txtDesc.text = activityCfg.frontDesc;
        // Without a server response the attempts row is hidden and dailyOffer is not loaded here.
        if (resp == null)
        {
            txtTimesTitle.gameObject.SetActive(false);
            txtTimes.gameObject.SetActive(false);
        }
        else
        {
            txtTimesTitle.gameObject.SetActive(true);
            txtTimes.gameObject.SetActive(true);
            dailyOffer = TaskManager.instance.getCfgDailyOffer(PlayerManager.me.lv);            
            // Total attempts are the level's base plus the VIP extra, and the label shows
            // remaining over total. Example: 10 total with resp.times 3 shows 7/10 in
            // colorString05. It switches to colorString07 only when the server count equals the
            // total.
            int times = dailyOffer.times + TaskManager.instance.offerTaskVipTimes();            
            txtTimes.text = (times != resp.times ? ColorConst.colorString05 : ColorConst.colorString07) + (times - resp.times) + "[-]" + ColorConst.colorStringA + "/" + (times) + "（每日凌晨5点刷新）";            
            // Moves the attempts row below the description by the description label's current
            // height, so longer text pushes it down.
            timesObj.transform.localPosition = new Vector3(descObj.transform.localPosition.x, descObj.transform.localPosition.y - txtDesc.height,descObj.transform.localPosition.z);
        }

        InitReward(activityCfg);
    }

    /// <summary>
    /// Shows up to six rewards from the activity config. It keeps those matching the player's
    /// career, those for any career, and those whose key is "0". Slots are created on demand and
    /// kept in mCommonItemSlot, so later calls refresh existing slots by index. Goods ids with no
    /// config are skipped and use no slot.
    /// </summary>
    private void InitReward(Config.CfgDailyActivity activityCfg)
    {
        int rewardNum = 0;
        for (int i = 0; i < activityCfg.frontData.Count; ++i)
        {
            Config.FunExString funExStr = activityCfg.frontData[i];

            Config.Goodscfg goodCfg = ItemManager.instance.GetGoodsCfg(long.Parse(funExStr.valueStr));
            if (goodCfg == null)
            {
                continue;
            }
            if (goodCfg.career == PlayerManager.me.career || goodCfg.career == ConfigGroup.CAREER_UNLIMITED || funExStr.keyStr == "0")
            {
                if (rewardNum < 6)
                {
                    if (mCommonItemSlot.Count <= rewardNum)
                    {
                        Vector3 startPos = tempItemPos.transform.localPosition;
                        // Each slot sits 110 units right of the previous one, so slot 2 is at
                        // template x + 220.
                        startPos.x += rewardNum * 110;
                        if (rewardNum > 5)
                        {
                            startPos.x -= 330;
                            startPos.y -= 110;
                        }
                        CommonItemSlot itemSlot = UIManager.instance.createItemSlot(tempItemPos, UIManager.ObjectType.OT_ITEM);
                        (itemSlot).gameObject.transform.localPosition = startPos;
                        mCommonItemSlot.Add(itemSlot);
                    }
                    mCommonItemSlot[rewardNum].UpdateSlotWithNum(long.Parse(funExStr.valueStr), new Vector3(80f, 150f, 0), -1, null, true);
                    rewardNum++;
                }       
            }
        }
    }
}
