/*
 * Fills one reward row: it sets the description label, then lays out an item slot for each reward
 * good whose career and sex match the player or are marked unlimited. Slots made on earlier calls
 * are reused by position, and new ones are created only when the row needs more than it already
 * holds.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;

public class CampActItem : MonoBehaviour
{
    public GameObject icopos;
    public UILabel nDesRewardtxt;

    List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();
    public void SetInfo(TimeActivityRewardData cfg)
    {
        nDesRewardtxt.text = cfg.desc;
        // Counts only the goods that pass the career and sex filters, so filtered-out goods leave
        // no gap in the slot row.
        int Páices = 0;
        for (int i = 0; i < cfg.rewardGoods.Count; i++)
        {
            Goodscfg goodcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.rewardGoods[i].goodsId);
            if (goodcfg != null)
            {
                if (goodcfg.career == PlayerManager.me.career || goodcfg.career == ConfigGroup.CAREER_UNLIMITED)
                {
                    if (goodcfg.sex == PlayerManager.me.sex || goodcfg.sex == ConfigGroup.SEX_UNLIMITED)
                    {
                        CommonItemSlot cacheSlot = null;
                        // A new slot is needed only when every existing slot has already been used
                        // in this call.
                        if (nRewardsGood.Count <= Páices)
                        {
                            Vector3 v = icopos.transform.localPosition;
                            // Each shown good sits 120 units to the right of the previous one,
                            // relative to icopos; the third shown good (Páices 2) gets x + 240.
                            v.x = v.x + Páices * 120;
                            cacheSlot = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                            cacheSlot.gameObject.transform.localPosition = v;
                            nRewardsGood.Add(cacheSlot);
                        }
                        else
                        {
                            cacheSlot = nRewardsGood[Páices];
                        }
                        // Sets the good id and count on the slot at the current position, which is
                        // either the reused slot or the one just created.
                        nRewardsGood[Páices].UpdateSlotWithNum(cfg.rewardGoods[i].goodsId, Vector3.zero, cfg.rewardGoods[i].number, nRewardsGood[Páices].txtItemName);
                        nRewardsGood[Páices].border.gameObject.SetActive(true);
                        nRewardsGood[Páices].gameObject.SetActive(true);
                        Páices++;
                    }
                }
            }
        }
    }
}
