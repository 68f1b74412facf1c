/*
 * Fills one reward row of the guild power ranking. SetInfo writes the reward description, picks
 * the rank text from the first condition value and the guild name, and shows the reward goods that
 * suit the player's career and sex, reusing slots across calls.
 */
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;
using Config;

public class GuildPowerActItem : MonoBehaviour
{

    public GameObject icopos;
    public UILabel nDesRewardtxt;
    public UILabel nRankInfotxt;

    private Config.TimeActivityRewardData _cfginfo;
    private List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

    public void SetInfo(Config.TimeActivityRewardData cfg, string name)
    {
        _cfginfo = cfg;
        nDesRewardtxt.text = cfg.desc;
        nRankInfotxt.text = string.Empty;

        // A condition value of 1 wraps the name with an extra prefix, while any other value uses
        // brackets only. With an empty name, value 1 and values below 100 show the placeholder
        // text, and 100 or above show nothing. Example: 50 shows the placeholder and 100 shows
        // blank.
        if (int.Parse(cfg.conditions[0].value) == 1)
        {
            // A null name does not equal string.Empty, so it takes the else branch.
            if (name == string.Empty)
            {
                nRankInfotxt.text = "虚位以待";
            }
            else 
            {
                nRankInfotxt.text = "最强公会【" + name + "】";
            }
            nRankInfotxt.gameObject.SetActive(true);
        }
        else
        {
            if (name == string.Empty)
            {
                if (int.Parse(cfg.conditions[0].value) < 100)
                {
                    nRankInfotxt.text = "虚位以待";
                }
                else
                {
                    nRankInfotxt.text = string.Empty;
                }
            }
            else
            {
                nRankInfotxt.text = "【" + name + "】";
            }
            nRankInfotxt.gameObject.SetActive(true);
        }


        int rn = 0;
        for (int i = 0; i < cfg.rewardGoods.Count; i++)
        {
            Config.Goodscfg info = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.rewardGoods[i].goodsId);
            if (info == null)
                continue;

            if (info.career != PlayerManager.me.career && info.career != ConfigGroup.CAREER_UNLIMITED)
                continue;

            if (info.sex != PlayerManager.me.sex && info.sex != ConfigGroup.SEX_UNLIMITED)
                continue;

            CommonItemSlot slotitem = null;
            // Slots are created only when needed, with shown goods spaced 120 units apart, so rn 1
            // sits 120 units right of icopos.
            if (nRewardsGood.Count <= rn)
            {
                Vector3 pos = icopos.transform.localPosition;
                pos.x += rn * 120;
                slotitem = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                slotitem.gameObject.transform.localPosition = pos;
                slotitem.gameObject.transform.localScale = icopos.transform.localScale;
                nRewardsGood.Add(slotitem);
            }
            else
                slotitem = nRewardsGood[rn];

            nRewardsGood[rn].UpdateSlotWithNum(cfg.rewardGoods[i].goodsId, Vector3.zero, cfg.rewardGoods[i].number, nRewardsGood[rn].txtItemName);

            nRewardsGood[rn].border.gameObject.SetActive(true);
            nRewardsGood[rn].gameObject.SetActive(true);

            ++rn;

        }
    }
}
