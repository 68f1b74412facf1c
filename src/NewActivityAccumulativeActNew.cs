/*
 * Shows a cumulative recharge or spending activity. UpdateView looks up the server summary for a
 * type and pairs each configured reward id with its server status. updateItems then lays out one
 * NewAccumulativeActItem row per reward, plus threshold markers over a progress bar. Each row
 * builds its goods list once per reward id and sends claims as a facade notification. The view
 * last given UpdateView is kept in a static field, so UpdateMySelf can redraw it with the same
 * type.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using System.Collections.Generic;
using NetProtocol;
using Config;

/// <summary>
/// The parent view sets activityType and activity_id before calling updateInfo, and OnGetReward
/// copies both into the claim request.
/// </summary>
class NewAccumulativeActItem : MonoBehaviour
{
    public UILabel descLab;
    public GameObject nOverSpr;
    public UIButton getRewardBtn;
    public PoolViewItem poolReward;

    OperateActivityRewardData _info;
    public byte activityType;
    public short activity_id;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(getRewardBtn).onClick = OnGetReward;
    }

    void OnGetReward(GameObject go)
    {
        AcumulativeConsumeRewardReq _req = new AcumulativeConsumeRewardReq();
        _req.type = activityType;
        // The request carries the reward id as a byte, so it holds ids in the range 0 to 255.
        _req.reward_id = (byte)_info.id;
        _req.activity_id = activity_id;

        Facade.Instance.SendNotification(ActivityCommand.NAME, _req,
            "NEW_GET_ACCUMULATION_REWARD");
    }

    public void updateInfo(NewActivityReward reward, OperateActivityRewardData info)
    {
        updateReward(info);

        // Only FINISH enables the button. GET_REWARD hides the button and shows nOverSpr instead,
        // and any other status leaves it visible but disabled.
        getRewardBtn.isEnabled = reward.status == (int)AcumulativeConsumeStatusResult.FINISH;

        if (reward.status == (int)AcumulativeConsumeStatusResult.GET_REWARD)
        {
            getRewardBtn.gameObject.SetActive(false);
            nOverSpr.SetActive(true);
        }
        else
        {
            getRewardBtn.gameObject.SetActive(true);
            nOverSpr.SetActive(false);
        }
    }

    void updateReward(OperateActivityRewardData info)
    {
        // The text and goods are rebuilt only when the reward id changes, so a status refresh for
        // the same reward keeps its existing slots.
        if (_info != null && _info.id == info.id)
        {
            return;
        }

        _info = info;

        descLab.text = _info.desc;

        poolReward.Init();
        _info.rewardGoods.ForEach(createRewardItem);
        poolReward.Reposition();
    }

    void createRewardItem(OperateActivityRewardGoods goods)
    {
        // Goods the item manager rejects are skipped and take no slot.
        if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(goods.goodsId))
        {
            return;
        }

        ClonePrefab clone = poolReward.Add<ClonePrefab>();

        CommonItemSlot commonSlot = clone.GetObject<CommonItemSlot>(true);

        // The goods count is narrowed to short for CommonItem.
        CommonItem commonItem = new CommonItem(goods.goodsId, (short)goods.number);
        commonItem.isShowItemName = true;
        commonItem.hasBorder = true;

        commonSlot.UpdateCommonItemSlot(commonItem, CommonItemSlot.ShowLevelType.strength);
    }
}

class NewAccumulativeActivityView : NewActivityChild
{
    public UILabel moneyLab;
    public UILabel activityDateLab;
    public UIButton rechargeBtn;
    public UIProgressBar bar;

    public UILabel activityDescLab;
    Dictionary<int, NewActivityRechargeHole> holeDic = new Dictionary<int, NewActivityRechargeHole>();
    List<NewAccumulativeActItem> itemDic = new List<NewAccumulativeActItem>();
    CumulativeRechargeConsumeInfo resp;

    public UIGrid itemList;
    public GameObject itemPrefab;

    public GameObject holePrefab;
    public UIGrid holeList;

    /// <summary>
    /// This field is static so UpdateMySelf can reach the last panel given UpdateView. That panel
    /// is redrawn only while its object is still active in the hierarchy.
    /// </summary>
    static NewAccumulativeActivityView mCurShowPlane = null;
    int mCurType = 0;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(rechargeBtn).onClick = e =>
            {
                Facade.Instance.SendNotification("recharge_show_panel", null);
            };
    }

    public static void UpdateMySelf()
    {
        if (mCurShowPlane != null && mCurShowPlane.gameObject != null && mCurShowPlane.gameObject.activeInHierarchy)
        {
            mCurShowPlane.UpdateView(mCurShowPlane.mCurType);
        }
    }

    public void UpdateView(int type)
    {
        mCurShowPlane = this;
        mCurType = type;

        // A type with no cached server summary leaves every label and row as it was.
        resp = getData(type);
        if (resp == null)
        {
            return;
        }
        // RECHARGE_TYPE gets the recharge wording and unit. Any other type gets the consumption
        // wording and unit.
        if (resp.type == (byte)OperateActivityType.RECHARGE_TYPE)
        {
            activityDescLab.text = "活动期间累计充值：";
            moneyLab.text = "[00ff00]" + resp.amount + "[ffd200]元[-]";
        }
		else
        {
            activityDescLab.text = "活动期间累计消费：";
            moneyLab.text = "[00ff00]" + resp.amount + "[ffd200]钻石[-]";
        }
        
        activityDateLab.text = "活动时间：" + ManagerTemplate<TimeManager>.instance.GetDateMD(resp.start_time) +
            "~" + ManagerTemplate<TimeManager>.instance.GetDateMD(resp.end_time);

        // Reward ids come out in config order, which later fixes the left-to-right order of the
        // threshold markers.
        OperateActivityData _cfgInfo = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data.Find((e) =>
        {
            return e.id == resp.activity_id;
        } );

        NewActivityReward[] rewards = new NewActivityReward[_cfgInfo.rewards.Count];
        int i = 0;
        _cfgInfo.rewards.ForEach((int e) =>
        {
            NewActivityReward _reward = new NewActivityReward();
            _reward.id = e;
            // Status comes from the server entry with the same id. If the server sent no rewards,
            // every reward is UNFINISHED; if it sent some but none matches, the status stays as
            // the new NewActivityReward left it.
            if (resp.rewards != null && resp.rewards.Length > 0)
            {
                int security = 0;
                while (security < resp.rewards.Length)
                {
                    if (_reward.id == resp.rewards[security].id)
                    {
                        _reward.status = resp.rewards[security].status;
                        break;
                    }
                    security++;
                }
            }
            else
            {
                _reward.status = (int)AcumulativeConsumeStatusResult.UNFINISHED;
            }
            rewards[i++] = _reward;
        } );

        updateItems(rewards);
    }

    protected override void OnUpdatePanel()
    {

    }
    
    void updateItems(NewActivityReward[] rewards)
    {
        float curValue = 0;

        float barWidth = 840;
        // Markers are aligned to the right end of the 840-wide bar. With 4 rewards and cellWidth
        // 200, the list spans 600 and starts at 240 on the bar, and subtracting half of 840 gives
        // a local x of -180.
        float holeListWidth = holeList.cellWidth * (rewards.Length - 1);
        float holeListPos = (barWidth - holeListWidth); 
        float lastValue = 0;
        holeList.transform.localPosition =  new Vector3(holeListPos - 420 , 10);
        List<NewActivityReward> rewardList = new List<NewActivityReward>(rewards);
        // Rows sort by id, and adding 1000 pushes claimed rewards after all unclaimed ones:
        // unclaimed 5 (5) comes before claimed 3 (1003). This ordering holds while ids stay below
        // 1000.
        rewardList.Sort((NewActivityReward sp1, NewActivityReward sp2) =>
            { 
                int v1 = sp1.id;
                if (sp1.status == (int)AcumulativeConsumeStatusResult.GET_REWARD)
                {
                    v1 += 1000;
                }
                int v2 = sp2.id;
                if (sp2.status == (int)AcumulativeConsumeStatusResult.GET_REWARD)
                {
                    v2 += 1000;
                }
                return v1 - v2;
            }
        );
        for (int j = 0; j < rewardList.Count; j++)
        {
            NewActivityReward reward = rewardList[j];
            OperateActivityRewardData itemInfo = ManagerTemplate<NewActivityManager>.instance.operateActivityrewardTbl.data.Find((e) =>
            {
                return e.id == reward.id;
            } );

            NewAccumulativeActItem item;
            // Rows are reused by position, and new ones are added under itemList. Rows beyond the
            // current count are hidden by the loop below.
            if (itemDic.Count <= j)
            {
                GameObject go = NGUITools.AddChild(itemList.gameObject, itemPrefab);
                item = go.GetComponent<NewAccumulativeActItem>();
                itemDic.Add(item);
            }
            else
            {
                item = itemDic[j];
                item.gameObject.SetActive(true);
            }
            item.activityType = (byte)resp.type;
            item.activity_id = resp.activity_id;
            item.updateInfo(reward, itemInfo);
        }
        for (int k = rewardList.Count; k < itemDic.Count; k++)
        {
            itemDic[k].gameObject.SetActive(false);
        }
        itemList.Reposition();
        // All markers are hidden first, then those whose id is in this reward set are created or
        // shown again, so markers of ids no longer listed stay hidden.
        foreach (NewActivityRechargeHole oldHole in holeDic.Values)
        {
            oldHole.gameObject.SetActive(false);
        }

        // Markers follow the unsorted config order, and the progress math below assumes thresholds
        // rise in that order.
        for (int i = 0; i < rewards.Length; i++)
        {
            NewActivityReward reward = rewards[i];
            OperateActivityRewardData itemInfo = ManagerTemplate<NewActivityManager>.instance.operateActivityrewardTbl.data.Find((e) =>
            {
                return e.id == reward.id;
            } );

            NewActivityRechargeHole hole = null;
            if (!holeDic.ContainsKey(reward.id))
            {
                GameObject go = NGUITools.AddChild(holeList.gameObject, holePrefab);
                hole = go.GetComponent<NewActivityRechargeHole>();
                holeDic[reward.id] = hole;
            }
            else
            {
                hole = holeDic[reward.id];
                hole.gameObject.SetActive(true);
            }

            int value = itemInfo.conditions[0].value;
            bool isFull = resp.amount >= value;

            float t = 0;

            // Only the first unfilled marker sets the bar. The fill runs from the previous
            // marker's position (0 for the first marker) toward this marker, in proportion to the
            // amount past the previous threshold. Example: thresholds 100, 300, 600, amount 400,
            // cellWidth 200 and holeListPos 240 give start 440/840 ≈ 0.524, end 640/840 ≈ 0.762
            // and t = 100/300 ≈ 0.333, so the bar shows about 0.603.
            if (!isFull && curValue == 0 && resp.amount > 0)
            {
                float startPos = 0;
                if (i == 0)
                {
                    startPos = 0;
                }
                else
                {
                    startPos = (i - 1) * holeList.cellWidth + holeListPos;
                    startPos = startPos / barWidth;
                }
                float endPos = i * holeList.cellWidth + holeListPos;
                endPos = endPos / barWidth;

                t = (float)(resp.amount - lastValue) / (float)(value - lastValue);

                float val = endPos - startPos;
                startPos += t * val;
                curValue = startPos;
            }

            lastValue = value;
            hole.Init(value, isFull);
        }
        holeList.Reposition();

        // If curValue is still 0 while the amount is positive, every threshold was reached, so the
        // bar is shown full. An amount of 0 keeps the bar empty.
        if (resp.amount > 0 && curValue == 0)
        {
            curValue = 1;
        }


        bar.value = curValue;
    }
    void updateBar()
    {
        
    }

    /// <summary>
    /// Returns the server summary cached by type in the activity manager, or null when that type
    /// has none.
    /// </summary>
    public CumulativeRechargeConsumeInfo getData(int type = 0)
    {
        if (ManagerTemplate<NewActivityManager>.instance.nCumulativeRechargeConsumeInfoResp.ContainsKey(type))
            return ManagerTemplate<NewActivityManager>.instance.nCumulativeRechargeConsumeInfoResp[type];
        return null;
    }
}
