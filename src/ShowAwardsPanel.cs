/*
 * A popup that lists reward items with a claim button. The caller fills it once with
 * BuildOnlineRewards or BuildLoginRewards and may set getAwardsAction. The claim button runs that
 * action, then closes the panel by its prefab path. Login rewards are filtered to the player's
 * career and sex.
 */
using Config;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ShowAwardsPanel : Panel
{
    public UIButton btnGetAward;
    public UIButton btnClose;
    public UIGrid gridItems;
    public GameObject tipPlace;
    public BGTemplate bg;
    public UILabel txtHint;
    /// <summary>
    /// Set by the opener and run on claim; the panel closes whether or not it is set.
    /// </summary>
    public Action getAwardsAction;

    /// <summary>
    /// Set by the first build, so later build calls on the same instance add no more slots.
    /// </summary>
    private bool isBuild;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGetAward).onClick = OnClickGetAwards;
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickCloseAwards;
    }

    void OnClickCloseAwards(GameObject obj)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyActivity/DailyAwards/ShowAwardsPanel");
    }

    void OnClickGetAwards(GameObject obj)
    {
        if (getAwardsAction != null)
        {
            getAwardsAction();
        }
        OnClickCloseAwards(null);
    }

    public void BuildOnlineRewards(List<OnlineReward> rewards, bool canGetAward)
    {
        if (isBuild)
        {
            return;
        }
        isBuild = true;
        bg.SetTitle("在线奖励");
        for (int i = 0; i < rewards.Count; i++)
        {
            var itemSlot = ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, gridItems.gameObject) as CommonItemSlot;
            itemSlot.UpdateSlotWithLocalNameLabel(rewards[i].goodsid, rewards[i].number, tipPlace, true);
        }
        gridItems.Reposition();

        // canGetAward is read once at build time and does not change while the panel is open.
        btnGetAward.isEnabled = canGetAward;
    }

    public void BuildLoginRewards(List<RewardGoods> rewardGoods, bool canGetAward)
    {
        if (isBuild)
        {
            return;
        }
        isBuild = true;
        bg.SetTitle("每日登录奖励");
        txtHint.text = "亲，记得每日来领大礼包哦！";
        for (int i = 0; i < rewardGoods.Count; i++)
        {
            // Goods with no config are skipped.
            var csvGoods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(rewardGoods[i].goodsId);
            if (csvGoods == null)
            {
                continue;
            }
            // Since && binds before ||, an item shows when its career matches and its sex matches
            // or is unlimited, or when its career is unlimited whatever its sex. For example, a
            // career-matching item for the other sex is skipped.
            if (csvGoods.career == PlayerManager.me.career && (csvGoods.sex == PlayerManager.me.sex || csvGoods.sex == ConfigGroup.SEX_UNLIMITED) || csvGoods.career == ConfigGroup.CAREER_UNLIMITED)
            {
                var itemSlot = ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, gridItems.gameObject) as CommonItemSlot;
                itemSlot.UpdateSlotWithLocalNameLabel(rewardGoods[i].goodsId, rewardGoods[i].number, tipPlace, true);
            }
        }
        gridItems.Reposition();

        btnGetAward.isEnabled = canGetAward;
    }
}
