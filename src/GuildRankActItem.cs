/*
 * Fills one guild-rank reward row with three parts: the reward description, a leader line, and a
 * row of item slots. The leader line is set only when the first condition is a guild-rank
 * condition with value 1. The item slots cover only the reward goods that suit the local player's
 * career and sex. Slots are kept in nRewardsGood and reused by position on later calls.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using NetProtocol;
using System;

public class GuildRankActItem : MonoBehaviour
{
    public GameObject icopos;
    public UILabel nDesRewardtxt;
    public UILabel nRankInfotxt;

    List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

    TimeActivityRewardData _cfginfo;

    public void SetInfo(TimeActivityRewardData cfg, string name)
    {
        _cfginfo = cfg;
        nDesRewardtxt.text = cfg.desc;
        nRankInfotxt.text = string.Empty;
        // Only the first condition is checked; for any other reward the leader label keeps empty
        // text.
        if (cfg.conditions[0].type == ConfigGroup.TIME_ACTIVITY_REWARD_TYPE_GUILD_RANK && int.Parse(cfg.conditions[0].value) == 1)
        {
            // An empty name means no guild holds first place, so a placeholder text is shown
            // instead of the leader name.
            if (name == string.Empty)
            {
                nRankInfotxt.text = "虚位以待";
            }
            else
            {
                nRankInfotxt.text = "当前领先【" + name + "】";
            }

            nRankInfotxt.gameObject.SetActive(true);
        }

        int goodsIndex = 0;
        for (int i = 0; i < cfg.rewardGoods.Count; i++)
        {
            Goodscfg tmpgd = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.rewardGoods[i].goodsId);
            if (tmpgd != null)
            {
                // Goods limited to another career or sex are skipped without taking a slot, so
                // goodsIndex counts only the items actually shown.
                if (tmpgd.career != (byte)PlayerManager.me.career && tmpgd.career != ConfigGroup.CAREER_UNLIMITED)
                {
                    continue;
                }
                if (tmpgd.sex != PlayerManager.me.sex && tmpgd.sex != ConfigGroup.SEX_UNLIMITED)
                {
                    continue;
                }
                CommonItemSlot go = null;
                if (nRewardsGood.Count <= goodsIndex)
                {
                    // A new slot is placed 120 units to the right of icopos for each shown item
                    // before it, so the third shown item lands at x plus 240.
                    Vector3 icopos1 = icopos.transform.localPosition;
                    icopos1.x += goodsIndex * 120;
                    go = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                    go.gameObject.transform.localPosition = icopos1;
                    go.gameObject.transform.localScale = icopos.transform.localScale;
                    nRewardsGood.Add(go);
                }
                else
                {
                    go = nRewardsGood[goodsIndex];
                }
                nRewardsGood[goodsIndex].UpdateSlotWithNum(cfg.rewardGoods[i].goodsId, Vector3.zero, cfg.rewardGoods[i].number, nRewardsGood[goodsIndex].txtItemName);
                nRewardsGood[goodsIndex].border.gameObject.SetActive(true);
                nRewardsGood[goodsIndex].gameObject.SetActive(true);
                ++goodsIndex;
            }
        }
    }
}
