/*
 * Drives the King of PK activity panel. setInfo runs on each ON_REFRESH_PK_KING_PANEL event while
 * the view is enabled. It sets the enter button, the level requirement, the daily time windows,
 * the description and the reward slots from the daily-activity config and the cached PK stage
 * response. The enter button first checks the opening level. It then opens the reward panel in
 * stage 0, sends the PK map enter request through the facade in other stages, or opens the shop
 * panel when no stage response is cached.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using Config;

public class KingOfPkView : UIViewBase
{
    PureMVC.Patterns.Facade facade { get { return PureMVC.Patterns.Facade.Instance; } }
    /// <summary>
    /// Reward slot pool; a slot is created only when needed and keeps the position it was given at
    /// creation.
    /// </summary>
    private List<CommonItemSlot> mCommonItemSlot = new List<CommonItemSlot>();

    public UIButton btnEnter;
    public UIButton PkRewardBtn;
    public UIButton btnEnterGrey;
    public UILabel labelEnterGrey;
    public UILabel activityTime;
    public UILabel desc;
    public UIButton ruleBtn;

    public PkKingRewardPanel RewardPanel;
	public GameObject tempItemPos;
	public GameObject nTipPos;
    
    public Transform ruleTipPos;

    public UILabel lvLimited;//等级限制

    /// <summary>
    /// Read once in Awake from the function-open table for KingPK; both OnClickEnter and setInfo
    /// compare the player's level with it.
    /// </summary>
    private int openLv = 0;//功能开启等级
    void Awake()
    {
        openLv = PlayerManager.instance.GetFmOpenLv((int)GP_PlayerManager.Func.KingPK);
    }
	void Start () {
        btnEnter.GetComponent<UIEventListener>().onClick = OnClickEnter;
        PkRewardBtn.GetComponent <UIEventListener>().onClick= OnClickPkRewardBtn;

        ruleBtn.GetComponent<UIEventListener>().onClick = OnShowRule;
	}


    //点击了进入
    public void OnClickEnter(GameObject obj)
    {
        // The level check comes first, so a low-level player gets the tip even in stage 0, when
        // the reward panel could otherwise be shown.
        if (PlayerManager.me.lv < openLv)
        {
            TipsManager.ShowTip("玩家等级未达要求");
            return;
        }
        if (DungeonsManager.instance.pkSceneStageResp != null)
        {
            if (DungeonsManager.instance.pkSceneStageResp.stage == 0)//匹配时间段，无法进入活动，以查看本轮奖励方式存在
            {
                RewardPanel.gameObject.SetActive(true);
            }
            else
            {
                NetProtocol.PkMapEnterReq req = new NetProtocol.PkMapEnterReq();
                facade.SendNotification(DungeonsCommand.NAME, req, "ENTER_PK");
            }
        }
        else
        {
            UIManager.instance.ShowUIPanel("UI/Prefab/Npc/ShopComPanel",true,"6");
        }
    }

    private void OnShowRule(GameObject obj)
    {
        TextTip.show(20);
    }
	#region IViewDataUpdate Members

	public bool UpdateData(params object[] args)
	{
		return true;
	}

	#endregion

    void OnEnable()
    {
        // The listener is added on enable and removed on disable with the same arguments, so
        // refreshes arrive only while the view is active.
        EventManager.instance.AddEventListener(EventManager.instance, "ON_REFRESH_PK_KING_PANEL", OnRefresh);
    }
    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "ON_REFRESH_PK_KING_PANEL", OnRefresh);
    }

    void OnRefresh(params object[] args)
    {    
        setInfo();
    }

    public void setInfo()
    {        
        if (DungeonsManager.instance.pkSceneStageResp != null)
        {
            // Every listed stage shows btnEnter and hides the grey button, and stages 0, 2 and 3
            // also set the grey label text. A stage outside 0 to 3 leaves both buttons as they
            // were.
            switch (DungeonsManager.instance.pkSceneStageResp.stage)
            {
                case 0:
                    btnEnter.gameObject.SetActive(true);
                    labelEnterGrey.text = "查看奖励";
                    btnEnterGrey.gameObject.SetActive(false);
                    break;
                case 1:
                    btnEnter.gameObject.SetActive(true);
                    btnEnterGrey.gameObject.SetActive(false);
                    break;
                case 2:
                    btnEnter.gameObject.SetActive(true);
                    labelEnterGrey.text = "查看奖励";
                    btnEnterGrey.gameObject.SetActive(false);
                    break;
                case 3:
                    btnEnter.gameObject.SetActive(true);
                    labelEnterGrey.text = "查看奖励";
                    btnEnterGrey.gameObject.SetActive(false);
                    break;
            }
            // Enabled state depends only on function ownership, independent of the stage.
            btnEnter.isEnabled = PlayerManager.instance.CheckOwnFunction((int)GP_PlayerManager.Func.KingPK);
        }
        else
        {
            btnEnter.gameObject.SetActive(true);
            labelEnterGrey.text = "查看奖励";
            btnEnterGrey.gameObject.SetActive(false);
        }

        if (PlayerManager.me.lv < openLv)
        {
            lvLimited.text = ColorConst.colorStringA + openLv + "级";
        }
        else
        {
            lvLimited.text = ColorConst.colorString05 + openLv + "级";
        }


        Config.CfgDailyActivity cfg = EscortManager.instance.getDailyActivityCfgById((int)EscortManager.DailyActivityType.KingOfPK);
        //活动时间
        if (cfg.time.Count == 0)
        {
            activityTime.text = ColorConst.colorString05 + "全天开放\n";
        }
        else
        {
            activityTime.text = "每日  ";
            // Declared outside the loop, so once a window contains the current time, that window,
            // every later window and the line prefix stay in colorStringA. With windows 1200-1300
            // and 2000-2100 at 12:30, both windows are coloured.
            string timeColor = ColorConst.colorString05;
            for (int i = 0; i < cfg.time.Count; i++)
            {
                int openTime = cfg.time[i].openTime / 100 * 60 + cfg.time[i].openTime % 100;
                int closeTime = cfg.time[i].closeTime / 100 * 60 + cfg.time[i].closeTime % 100;
                //当前时间
                int iH; int iM; int iS;
                TimeManager.instance.GetTimeFormat(out iH, out iM, out iS);
                int CurTimeMin = iH * 60 + iM;
                if (openTime <= CurTimeMin && closeTime > CurTimeMin)
                {
                    timeColor = ColorConst.colorStringA;
                }
                activityTime.text += timeColor + TimeTool.GetTimeStr(openTime) + "-" + TimeTool.GetTimeStr(closeTime) + " ";
            }
            activityTime.text = timeColor + activityTime.text;
        }

        //活动描述
        desc.text = cfg.frontDesc;

        //活动奖励
        InitReward(cfg);
    }


    /// <summary>
    /// Shows at most six rewards from the config's frontData. It skips ids with no goods config,
    /// and goods for another career unless keyStr is "0"; sex is not checked here.
    /// </summary>
    private void InitReward(Config.CfgDailyActivity activityCfg)
    {
        int rewardCount = 0;
        for (int i = 0; i < activityCfg.frontData.Count; i++)
        {
            Config.FunExString frontDataTemp = activityCfg.frontData[i];

            // valueStr must be numeric, or long.Parse throws.
            Config.Goodscfg goodCfg = ItemManager.instance.GetGoodsCfg(long.Parse(frontDataTemp.valueStr));
            if (goodCfg == null)
            {
                continue;
            }
            // 过滤职业或性别
            if (goodCfg.career == PlayerManager.me.career || goodCfg.career == ConfigGroup.CAREER_UNLIMITED || frontDataTemp.keyStr == "0")
            {
                if (rewardCount < 6)
                {

                }
                else
                {
                    continue;
                }
            }
            else
            {
                continue;
            }
            if (mCommonItemSlot.Count <= rewardCount)
            {
                // Each new slot is placed rewardCount*110 to the right of tempItemPos, so the
                // fourth reward (rewardCount = 3) is at +330.
                Vector3 rewardpos = tempItemPos.transform.localPosition;
				rewardpos.x += rewardCount*110;
                if (rewardCount > 5)
                {
                    rewardpos.x -= 330;
                    rewardpos.y -= 110f;
                }

                CommonItemSlot newSlot = UIManager.instance.createItemSlot(tempItemPos, UIManager.ObjectType.OT_ITEM);
                newSlot.gameObject.transform.localPosition = rewardpos;
                mCommonItemSlot.Add(newSlot);
            }
            mCommonItemSlot[rewardCount].UpdateSlotWithNum(long.Parse(frontDataTemp.valueStr), new Vector3(80, 150, 0), -1, null,true);
            rewardCount++;
        }
    }

    private void OnClickPkRewardBtn(GameObject go)
    {
        // Function id 96 must be owned; otherwise a tip is shown and nothing opens.
        if (!PlayerManager.instance.CheckOwnFunction(96))
        {
            TipsManager.ShowTip("功能未开启");
            return;
        }
        CloseParam param = new CloseParam();
        param.funEx = 5.ToString();
        param.name = "UI/Prefab/ExcitingAct/ExcitingActPanel";
        // Opens the role panel with "5" and a close parameter that names the ExcitingAct panel
        // with funEx "5".
        UIManager.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel", true, "5", 0, param);
    }
}
