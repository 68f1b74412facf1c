/*
 * Fills one reward row of the guild boss activity. SetInfo shows the reward goods that suit the
 * player's career and sex, enables, disables or hides the claim button according to the server's
 * reward status, and writes the progress capped at the target. Clicking the button while the
 * status is 1 disables it and sends GetGuildBossActRewardReq with the activity and reward ids.
 */
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;
using Config;

public class GuildBossActItem : MonoBehaviour 
{

    public GameObject icopos;
    public UILabel nDesRewardtxt;
    public UIButton nGetRewardBt;

    private Config.TimeActivityRewardData _cfginfo;
    private TimeActivityReward _respinfo;
    private int _act_id;

    /// <summary>
    /// Slots persist across SetInfo calls and the list only grows.
    /// </summary>
    private List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nGetRewardBt).onClick = GetRewardBt;
    }

    void GetRewardBt(GameObject go)
    {
        if (_cfginfo != null)
        {
            // Only status 1 sends a request, and the button stays disabled until a later SetInfo
            // call re-enables it.
            if (_respinfo.status == 1)
            {
                
                nGetRewardBt.isEnabled = false;
                ManagerTemplate<NewActivityManager>.instance.GetGuildBossActRewardReq(_act_id, _cfginfo.id);
            }
      
        }
    }

    public void SetInfo(Config.TimeActivityRewardData cfg, TimeActivityReward resp, int process_all, int act_id)
    {
        _cfginfo = cfg;
        _act_id = act_id;
        _respinfo = resp;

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
            // rn counts the goods actually shown, not the config entries, so filtered-out goods
            // leave no gap. Example: the third shown good has rn 2 and sits 240 units right of
            // icopos.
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

        string s = string.Empty;
        // Status 0 shows a disabled button, 1 an enabled one, and 2 hides it entirely.
        if ((_respinfo.status == 0)||(_respinfo.status == 2))
        {
            nGetRewardBt.isEnabled = false;
        }
        else
        {
            nGetRewardBt.isEnabled = true;
        }
        if (_respinfo.status == 2)
        {
            nGetRewardBt.gameObject.SetActive(false);
        }
        else
        {
            nGetRewardBt.gameObject.SetActive(true);
        }

        int curtimes = process_all;
        // The target is the first condition's value parsed as an int. Example: progress 7 with
        // target 5 is capped and shows the description followed by 5/5.
        int needtimes = int.Parse(cfg.conditions[0].value);

        if (curtimes > needtimes)
        {
            curtimes = needtimes;
        }

        nDesRewardtxt.text = cfg.desc + curtimes.ToString() + "/" + needtimes.ToString();
    }
}
