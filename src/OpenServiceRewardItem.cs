/*
 * Shows one reward tier. SetInfo looks up the reward config by id, sets the title, hides all
 * existing slots, and fills currency and goods slots through UpdatCommItem. Tiers with special
 * goods are flagged as guild rewards, and guild leaders see the special lists instead of the
 * normal ones. Slots are created beside the icopos anchor the first time they are needed and
 * reused afterwards, so the slot lists only grow.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using System;
using System.Linq;
using Config;
public class OpenServiceRewardItem : MonoBehaviour
{
    [SerializeField]
    public UILabel nTitle;

    [SerializeField]
    public GameObject icopos;

    /// <summary>
    /// Currency slots; the list's size matches the largest currency list shown so far.
    /// </summary>
    List<CommonItemSlot> nRewardsCurrcy = new List<CommonItemSlot>();
    /// <summary>
    /// Goods slots, filled only with the goods this player may receive.
    /// </summary>
    List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

    public void SetInfo(int index, out bool isGuild)
    {
        // Set false first because an out parameter must be assigned on every path.
        isGuild = false;
        Config.OpenServerActivityRewardConfig cfgData = NewActivityManager.instance.GetOpenServiceRewardInfo(index);
        nTitle.text = cfgData.desc;
        for (int i = 0; i < nRewardsCurrcy.Count; i++)
        {
            nRewardsCurrcy[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < nRewardsGood.Count; i++)
        {
            nRewardsGood[i].gameObject.SetActive(false);
        }

        // An empty special goods list marks a normal tier; any special goods make it a guild tier.
        if (cfgData.specialRewardGoods.Count == 0)
        {
            UpdatCommItem(cfgData.rewardCurrency, cfgData.rewardGoods);
        }
        else
        {
            if (GuildManager.instance.IsGuildLeader())
            {
                UpdatCommItem(cfgData.specialRewardCurrency, cfgData.specialRewardGoods);
            }
            else
            {
                UpdatCommItem(cfgData.rewardCurrency, cfgData.rewardGoods);
            }
            isGuild = true;
        }
    }

    void UpdatCommItem(List<Config.OpenServerActivityRewardRewardCurrency> mRewardCurrency, List<Config.OpenServerActivityRewardRewardGoods> mRewardGoods)
    {
        for (int i = 0; i < mRewardCurrency.Count; i++)
        {
            if (nRewardsCurrcy.Count <= i)
            {
                Vector3 position = icopos.transform.localPosition;
                // Currency slots step 130 units along x from the anchor; for example, slot 2 sits
                // at anchor x + 260.
                position.x = position.x + i * 130;
                CommonItemSlot csItem = UIManager.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                csItem.gameObject.transform.localPosition = position;
                nRewardsCurrcy.Add(csItem);
            }
            // Each currency is mapped to an item config id so the slot can display it like an
            // item.
            long id = ManagerTemplate<ItemManager>.instance.GetCurrencyCfgID(mRewardCurrency[i].currency);
            nRewardsCurrcy[i].UpdateSlotWithNum(id, Vector3.zero, mRewardCurrency[i].value, nRewardsCurrcy[i].txtItemName);
            nRewardsCurrcy[i].gameObject.SetActive(true);
        }

        int index = 0;
        for (int i = 0; i < mRewardGoods.Count; i++)
        {
            Config.Goodscfg goodcfg = ItemManager.instance.GetGoodsCfg(mRewardGoods[i].goodsId);
            // A good is skipped unless its config exists and both career and sex match the player
            // or are set to unlimited.
            if (goodcfg != null && (goodcfg.career == PlayerManager.me.career || goodcfg.career == ConfigGroup.CAREER_UNLIMITED) && (goodcfg.sex == PlayerManager.me.sex || goodcfg.sex == ConfigGroup.SEX_UNLIMITED))
            {
                CommonItemSlot item = null;
                if (nRewardsGood.Count <= index)
                {
                    Vector3 position = icopos.transform.localPosition;
                    // Goods slots continue after the currency slots: with 2 currencies, the first
                    // shown good sits at anchor x + 260.
                    position.x = position.x + (index + mRewardCurrency.Count) * 130;
                    item = UIManager.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                    item.gameObject.transform.localPosition = position;
                    nRewardsGood.Add(item);
                }
                else
                {
                    item = nRewardsGood[index];
                }
                nRewardsGood[index].UpdateSlotWithNum(mRewardGoods[i].goodsId, Vector3.zero, mRewardGoods[i].number, nRewardsGood[index].txtItemName);
                nRewardsGood[index].gameObject.SetActive(true);
                nRewardsGood[index].border.gameObject.SetActive(true);
                // index counts only the goods actually shown, so skipped goods leave no gaps.
                index++;
            }
        }
    }
}
