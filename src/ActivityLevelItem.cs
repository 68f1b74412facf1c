/*
 * Shows one reward tier of an activity: a level label or a description, the reward goods and
 * currencies, a claim button and a remaining-count line. SetInfo stores the condition data, reward
 * state and activity id, then rebuilds everything. Clicking the button sends an exchange request
 * through the PureMVC facade, and DelayShow blocks the button for three seconds before rebuilding
 * from the stored data. Activity id 1 is treated as the level activity, which changes both the
 * label and the progress text.
 */
using UnityEngine;
using System.Collections;
using Config;
using NetProtocol;
using PureMVC.Patterns;
using System.Collections.Generic;
using PrireLin.Managers;

public class ActivityLevelItem : MonoBehaviour {
    public GameObject levelObj;
    public UILabel level;

    public UILabel desc;

    public PoolViewItem poolReward;
    public UIButton getAward;
    UILabel getAwardText;
    public UILabel progress;

    Config.AcitivityConditionData _activityConditionData;
    ActivityReward _reward;

    int _activityID;

    void Awake()
    {
        // Cached once; SetInfo and DelayShow write the button text through it.
        getAwardText = getAward.GetComponentInChildren<UILabel>();
    }

    internal void SetInfo(AcitivityConditionData activityConditionData, ActivityReward reward, int activityID)
    {
        _activityConditionData = activityConditionData;
        _reward = reward;
        _activityID = activityID;
        SetInfo();
        
    }

    void SetInfo()
    {
        // Only activity id 1 gets the level layout; every other id shows the config description.
        bool isLevelActivity = _activityID == 1;
        if (isLevelActivity)
        {
            levelObj.SetActive(true);
            level.text = _activityConditionData.conditions[0].value + "级奖励";
            desc.gameObject.SetActive(false);
        }
        else
        {
            levelObj.SetActive(false);
            desc.text = _activityConditionData.desc;
            desc.gameObject.SetActive(true);
        }

        PlayerAllInfo playerAllInfo = PlayerManager.me;
        // Init runs before the Add calls, so each rebuild starts a new reward list.
        poolReward.Init();
        
        _activityConditionData.rewardGoods.ForEach(delegate(Config.ActivityRewardGoods goods)
        {
            // Goods ids that ItemManager rejects are skipped and get no slot.
            if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(goods.goodsId))
            {
                return;
            }

            CommonItem item = new CommonItem(goods.goodsId, (short)goods.number);
            item.isShowItemName = true;
            item.hasBorder = true;
            ClonePrefab cp = poolReward.Add<ClonePrefab>();
            CommonItemSlot slot = cp.GetObject<CommonItemSlot>(true);
            slot.UpdateCommonItemSlot(item, CommonItemSlot.ShowLevelType.strength);
        });

        _activityConditionData.rewardCurrency.ForEach(delegate(Config.ActivityRewardCurrency currency)
        {
            // Currency rewards are turned into item ids with CurrencyUtil.P2G so they show in the
            // same slot type; amounts are cast to short.
            CommonItem item = new CommonItem(CurrencyUtil.P2G(currency.currency), (short)currency.value);
            item.isShowItemName = true;
            item.hasBorder = true;
            ClonePrefab cp = poolReward.Add<ClonePrefab>();
            CommonItemSlot slot = cp.GetObject<CommonItemSlot>(true);
            slot.UpdateCommonItemSlot(item, CommonItemSlot.ShowLevelType.strength);
        });
        poolReward.Reposition(false);

        // Assigning onClick replaces the previous handler, so repeated rebuilds do not stack
        // requests.
        Pool.GetComponent<UIEventListener>(getAward).onClick = delegate(GameObject obj)
        {
            ExchangeActivityRewardReq req = new ExchangeActivityRewardReq();
            req.activity_id = _activityID;
            req.reward_id = _activityConditionData.id;
            Facade.Instance.SendNotification(ActivityCommand.NAME, req, "NEW_ACTIVITY_REQ_REWARD");
            StartCoroutine(DelayShow());
        };

        // The enabled state comes from CanAward while the text comes from HasAward, so the two are
        // decided separately.
        bool canGet = ManagerTemplate<NewActivityManager>.instance.CanAward(_activityConditionData, _reward, isLevelActivity);

        if (ManagerTemplate<NewActivityManager>.instance.HasAward(_reward))
        {
            getAwardText.text = "已领取";
        }
        else
        {
            getAwardText.text = "领取";
        }
        getAward.isEnabled = canGet;

        if (isLevelActivity)
        {
            string color = "[00ff00]";
            if (_reward.surplus_num <= 0)
            {
                color = "[ff0000]";
            }
            progress.gameObject.SetActive(true);
            // Uses NGUI [rrggbb]...[-] color tags; the remaining places turn red at 0 or below.
            progress.text = "[aa7d00]剩余名额:[-]" + color + _reward.surplus_num + "[-][f3e1b3]/" + _reward.total_num + "[-]";
        }
        else
        {

            // Only reward type "n" shows a remaining-times count, computed as max_reward_times
            // minus get_reward_times; for example, 5 and 3 give 2, shown in green. Other types
            // hide the line and stop here.
            if (_activityConditionData.rewardType.value != "n")
            {
                progress.gameObject.SetActive(false);
                return;
            }
            string color = "[00ff00]";
            int surplus_num =  _reward.max_reward_times - _reward.get_reward_times;
            if ( surplus_num <= 0)
            {
                color = "[ff0000]";
            }
            progress.text = "[aa7d00]剩余[-]" + color + surplus_num + "[aa7d00]次[-]";
        }

    }

    IEnumerator DelayShow()
    {
        getAwardText.text = "领取中";
        getAward.isEnabled = false;
        // After three seconds, SetInfo redraws from _reward as it then stands.
        yield return new WaitForSeconds(3);
        SetInfo();
    }
    
}
