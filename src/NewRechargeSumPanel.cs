/*
 * Shows cumulative recharge progress for NewActivityManager's recharge-sum activity. The view has
 * a bar with one marker per reward tier, the recharged amount, and a list of reward rows. Each
 * refresh rebuilds the markers and then the rows from their pools. The recharge button sends the
 * recharge_show_panel notification.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using NetProtocol;
using System.Collections.Generic;

public class NewRechargeSumPanel : NewActivityChild
{
    public UILabel content;
    public PoolViewItem poolItems;
    public PoolViewItem poolHoles;
    public UIProgressBar bar;
    public UIButton recharge;

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(recharge).onClick = (e) =>
        {
            PureMVC.Patterns.Facade.Instance.SendNotification("recharge_show_panel");
        };
    }

    protected override void OnUpdatePanel()
    {
        UpdateBar();
        UpdateItems();
    }

    void UpdateBar()
    {
        // Without ARR the bar, markers and amount label are left untouched.
        if (ManagerTemplate<NewActivityManager>.instance.ARR == null) { return; }
        poolHoles.Init();
        int amount = ManagerTemplate<NewActivityManager>.instance.ARR.amount;
        UISprite sprite = bar.GetComponent<UISprite>();
        int barWidth = sprite.width;
        // Tiers whose rewardType value is n get no marker. At least one tier must remain, because
        // the count divides the bar width.
        List<AcitivityConditionData> list = ManagerTemplate<NewActivityManager>.instance.RechargeSumListReward.FindAll((e) =>
        {
            return e.rewardType.value != "n";
        });
        int count = list.Count;
        int deltaX = barWidth / count;
        float barDelta = 1.0f / count;
        float barValue = 0;
        int lastValue = 0;
        // Markers start one step right of -barWidth; with a width of 600 and 3 tiers they sit at x
        // -400, -200 and 0.
        int nextX = -barWidth + deltaX;
        list.ForEach((e) =>
        {
            int needAmount = e.conditions[0].value;
            ActivityRechargeHole hole = poolHoles.Add<ActivityRechargeHole>();
            bool hasGot = amount >= needAmount;
            hole.Init(needAmount, hasGot);
            Vector3 pos = hole.transform.localPosition;
            pos = new Vector3(nextX, pos.y, pos.z);
            nextX += deltaX;
            hole.transform.localPosition = pos;
            // Reached tiers add a full segment, and the first unreached tier adds the part of its
            // span already covered. With tiers 100, 300 and 600 and an amount of 150, the bar is
            // 1/3 + (150-100)/(300-100)/3 ≈ 0.417. With ascending tiers, later ones add nothing
            // because amount is below lastValue.
            if (hasGot)
            {
                barValue += barDelta;
            }
            else if (amount >= lastValue)
            {
                barValue += (amount - lastValue) * barDelta / (needAmount - lastValue);
            }
            lastValue = needAmount;
        });
        bar.value = barValue;
        content.text = amount.ToString();
        poolHoles.Reposition();
    }

    void UpdateItems()
    {
        poolItems.Init();
        NetProtocol.ActivityInfo info = ManagerTemplate<NewActivityManager>.instance.GetActivityInfo(3);
        List<Tuple<Config.AcitivityConditionData, NetProtocol.ActivityReward>> buffer = new List<Tuple<Config.AcitivityConditionData, NetProtocol.ActivityReward>>();
        ManagerTemplate<NewActivityManager>.instance.RechargeSumListReward.ForEach((e) =>
        {
            NetProtocol.ActivityReward reward = ManagerTemplate<NewActivityManager>.instance.GetActivityReward(info, e.id);
            // Rewards for which HasAward is true are held back and appended after the rest, so
            // they are listed last, in their original order.
            if (ManagerTemplate<NewActivityManager>.instance.HasAward(reward))
            {
                buffer.Add(Tuple<Config.AcitivityConditionData, NetProtocol.ActivityReward>.Create(e, reward));
                return;
            }
            ActivityLevelItem item = poolItems.Add<ActivityLevelItem>();
            item.SetInfo(e, reward,3);
        });
        buffer.ForEach((e) =>
        {
            ActivityLevelItem item = poolItems.Add<ActivityLevelItem>();
            item.SetInfo(e.Item1, e.Item2,3);
        });
        poolItems.Reposition();
    }
}
