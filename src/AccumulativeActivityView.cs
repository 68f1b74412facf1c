/*
 * Shows a cumulative recharge or consume activity: the total amount, the date range, a sorted row
 * of reward items, and a progress bar with one marker per reward threshold. OnUpdatePanel gets the
 * response from NewActivityManager through getData. It then builds reward entries from the
 * activity config, merged with per-reward statuses from the response, sorts them and passes them
 * to updateItems, which fills the items and markers and sets the bar. The refresh runs on every
 * enable and again whenever NewActivityManager raises the update event subscribed in Start. A
 * response type of 2 selects the recharge wording and recharge panel; any other type uses the
 * consume wording and the shop panel.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;
using Config;
using PureMVC.Patterns;
using PrireLin.Managers;

/// <summary>
/// 累充活动界面
/// </summary>
class AccumulativeActivityView : UIViewBase
{
    public UILabel moneyLab;
    public UILabel activityDateLab;           //活动时间

	public UILabel activityDesc1;		      //活动描述
	public UIButton rechargeBtn;

    public UIProgressBar bar;

    public UILabel activityDescLab;

    private AccumulationActivityResp resp;

    public GameObject itemPrefab;             //道具预制
    public GameObject holePrefab;             //加载孔预制
    public UIGrid holeList;                   //加载孔列表
    
    public PhalanxBox phalanxBox;

    private Dictionary<int, ActivityRechargeHole> holeDic = new Dictionary<int,ActivityRechargeHole>();

    /// <summary>
    /// Points at the most recently enabled instance; each OnEnable overwrites it.
    /// </summary>
    public static AccumulativeActivityView nThisMyView = null;

    /// <summary>
    /// Chooses which response getData reads: AccumulativeConsumeAct reads key 3 of the manager's
    /// dictionary, and anything else reads key 2.
    /// </summary>
    public NewActivityManager.ActivityType activityType;

    private void OnEnable()
    {
        nThisMyView = this;
        OnUpdatePanel();
    }

    void Start()
    {
        // The handler reads resp at click time, so it follows the latest refresh. A CloseParam
        // naming the FestivalComPanel prefab and this object's key index is passed to whichever
        // panel opens.
        Pool.GetComponent<UIEventListener>(rechargeBtn).onClick = delegate(GameObject e)
        {
			CloseParam close = new CloseParam ();
			close.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
			close.funEx = FestivalComPanel.getKeyIndex (this.gameObject.name).ToString ();
			if (resp.type == 2 )
			{
				ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 2,  close);
			}
			else
			{
				ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Npc/ShopComPanel", true, "4", 0, close);
			}
        };
        // Registered once in Start, so every later update event reruns the whole refresh through
        // _OnRespChanged.
        EventManager.instance.AddEventListener(ManagerTemplate<NewActivityManager>.instance, "EVENT_ACCULATED_CONSUME_ACTIVITY_UPDATED", _OnRespChanged);
    }

    public void OnUpdatePanel()
    {
        resp = getData();
        // With no responses at all, the whole view hides itself and the rest of the refresh does
        // not run.
        if (resp == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (resp.type == 2)
        {
            activityDescLab.text = "活动期间累计充值：";
            moneyLab.text = resp.amount.ToString() + "钻石";
        }
        else
        {
            activityDescLab.text = "活动期间累计消费：";
            moneyLab.text = resp.amount + "钻石";
        }

        // Start and end times are multiplied by 1000 before TimeManager.GetDate formats them.
        activityDateLab.text = TimeManager.GetDate(resp.start_time * 1000, true, null, null)
                                          + " - " + TimeManager.GetDate(resp.end_time * 1000, true, null, null);
        RechargeConsumeActivityConfig config = ManagerTemplate<NewActivityManager>.instance.GetRechargeConsumeActivityConfig(resp.activity_id);

        // Without a config, the labels above are already filled, but the description, items and
        // bar keep their previous contents.
        if (config == null)
        {
            return;
        }
        activityDesc1.text = config.desc;

        NewActivityReward[] rewards = new NewActivityReward[config.rewards.Count];
        int i = 0;
        // Builds one entry per reward id, in config order, taking the status from the response
        // entry with the same id. If the response has rewards but none match, the entry keeps
        // whatever status a new NewActivityReward starts with.
        config.rewards.ForEach(delegate(int e)
        {
            NewActivityReward temp = new NewActivityReward();
            temp.id = e;
            if (resp.rewards != null && resp.rewards.Length > 0)
            {
                for (int j = 0; j < resp.rewards.Length; j++)
                {
                    if (temp.id == resp.rewards[j].id)
                    {
                        temp.status = resp.rewards[j].status;
                        break;
                    }
                }
            }
            else
            {
                temp.status = 0;
            }
            rewards[i++] = temp;
        }); ;

        // Orders status 1 first, then status 0, then status 2, and by ascending id within the same
        // status. For example, (status 2, id 1), (0, id 2), (1, id 3) end up as id 3, id 2, id 1.
        System.Array.Sort(rewards, delegate(NewActivityReward a, NewActivityReward b)
        {
            if (a.status != b.status)
            {
                if (a.status == 2)
                {
                    return 1;
                }
                else if (a.status == 1)
                {
                    return -1;
                }
                else
                {
                    if (b.status == 2)
                    {
                        return -1;
                    }
                    else if (b.status == 1)
                    {
                        return 1;
                    }
                    else
                    {
                        return a.id.CompareTo(b.id);
                    }
                }
            }
            else
            {
                return a.id.CompareTo(b.id);
            }
        });

        updateItems(rewards);
    }

    private void updateItems(NewActivityReward[] rewards)
    {
        // barValue stays 0 until the first unreached threshold is handled; that zero check is what
        // limits interpolation to a single entry.
        float barValue = 0;
        float barLength = 746;  //bar长
        // The markers span one cellWidth per gap plus half a cell, and loc is where the first
        // marker sits along the 746-unit bar. With cellWidth 100 and 4 rewards, contentLength is
        // 350 and loc is 396.
        float contentLength = holeList.cellWidth * (rewards.Length - 1) + holeList.cellWidth / 2;  //内容长
        float loc = barLength - contentLength;  //p1起始位置
        float lastValue = 0;

        holeList.transform.localPosition = new Vector3(loc-440, 15);

        // The loop reads phalanxBox.items[i] for every reward, so Reset must leave at least
        // rewards.Length items.
        phalanxBox.Reset(rewards.Length, 1, rewards.Length);
        for (int i = 0; i < rewards.Length; i++)
        {
            NewActivityReward reward = rewards[i];
            RechargeConsumeActivityRewardData conf = ManagerTemplate<NewActivityManager>.instance.GetRechargeConsumeActivityRewardConfig(reward.id);
            AccumulativeActItem item = phalanxBox.items[i].GetComponent<AccumulativeActItem>();
            item.activityType = resp.type;
            item.updateInfo (reward, conf);
            item.gameObject.SetActive(true);

            ActivityRechargeHole holeTemp = null;
            // Markers are created once per reward id and reused on later refreshes, so repeated
            // updates do not add duplicate markers.
            if (!holeDic.ContainsKey(reward.id))
            {
                GameObject holeObj = NGUITools.AddChild(holeList.gameObject, holePrefab);
                holeTemp = holeObj.GetComponent<ActivityRechargeHole>();
                holeDic[reward.id] = holeTemp;
            }
            else
            {
                holeTemp = holeDic[reward.id];
            }
            // Each reward's first condition value is its threshold; its marker is drawn full once
            // the amount reaches it.
            int value = conf.conditions[0].value;
            bool isFull = resp.amount >= value;

            float barValueSlice = 0f; 
            float p1 = 0f;

            //充值金额处于区间之中
            if (!isFull && barValue == 0 && resp.amount > 0)
            {

                // Interpolates between the previous marker position and this one, by how far the
                // amount lies between the previous and this threshold. With cellWidth 100, loc
                // 396, i 1, thresholds 100 then 300 and amount 200: start is 396/746≈0.531, end is
                // 496/746≈0.665, p is 0.5, so the bar ends near 0.598. For i 0 the start is 0 and
                // lastValue is 0.
                if (i == 0)
                {
                    barValue = 0;
                }
                else
                {
                    p1 = (i - 1) * holeList.cellWidth + loc;
                    barValue = p1 / barLength;
                }

                p1 = i * holeList.cellWidth + loc;
                barValueSlice = p1 / barLength;

                float p = (float)(resp.amount - lastValue) / (float)(value - lastValue);
                float p2p1 = barValueSlice - barValue;
                barValue += p * p2p1;
            }
            // lastValue is the threshold of the previous entry in sorted order.
            lastValue = value;
            holeTemp.Init(value, isFull);
        }


        // A positive amount with a zero bar means no entry was left unreached, so the bar is shown
        // full; an amount of 0 leaves it empty.
        if (resp.amount > 0 && barValue == 0)
        {
            barValue = 1;
        }
        bar.value = barValue;
    }

    void updateBar()
    {

    }

    public AccumulationActivityResp getData()
    {
        // An empty dictionary yields null, which makes OnUpdatePanel hide the view.
        if(ManagerTemplate<NewActivityManager>.instance.accumulativeActRespDic.Count==0)
        {
            return null;
        }
        AccumulationActivityResp resp;
        if(activityType==NewActivityManager.ActivityType.AccumulativeConsumeAct)
        {
            resp = ManagerTemplate<NewActivityManager>.instance.accumulativeActRespDic[3];
        }
        else
        {
            resp = ManagerTemplate<NewActivityManager>.instance.accumulativeActRespDic[2];
        }
        return resp;
    }

    private void _OnRespChanged(params object[] args)
    {
        // OnUpdatePanel fetches the response again itself.
        resp = getData();
        OnUpdatePanel();
    }
}
