/*
 * Fills one reward row of a time-limited activity. SetInfo stores the reward config and the server
 * status, then builds or reuses item slots for the goods the player's career and sex can use. It
 * also sets the claim button and writes the description, with capped progress when the activity
 * config asks for it. The click handler bound in Start sends a claim request for the stored
 * activity id and reward id, then greys the button until the next SetInfo.
 */
using NetProtocol;
using UnityEngine;
using System.Collections.Generic;
using Config;

public class GodArmorRankItem : MonoBehaviour
{
    public UILabel desc;
    public UIButton getRewardBtn;
    public GameObject icopos;
    Config.TimeActivityRewardData _cfginfo = null;
    TimeActivityReward _respinfo=null;
    List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

    int _act_id;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(getRewardBtn).onClick = GetRewardBtn;
    }
    void GetRewardBtn(GameObject go)
    {
        // A claim goes out only after SetInfo has stored a config and the server status equals
        // Success. The button is disabled before the request, and only SetInfo enables it again.
        if (_cfginfo != null && _respinfo.status == (int)TimeActivityGetRewardResult.Success)
        {
            getRewardBtn.isEnabled = false;
            ManagerTemplate<NewActivityManager>.instance.GetGuildBossActRewardReq(_act_id, _cfginfo.id);
        }
    }
    public void SetInfo(Config.TimeActivityRewardData cfg, TimeActivityReward resp, int process_all, int act_id)
    {
        _cfginfo = cfg;
        _act_id = act_id;
        _respinfo = resp;

        // j counts only the slots actually shown, so skipped goods leave no gap: with goods A
        // (other career), B and C, slot 0 holds B and slot 1 holds C.
        int j = 0;
        for (int i = 0; i < cfg.rewardGoods.Count; i++)
        {
            Config.Goodscfg _itemInfo = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.rewardGoods[i].goodsId);
            if (_itemInfo != null)
            {
                if (_itemInfo.career == PlayerManager.me.career || _itemInfo.career == ConfigGroup.CAREER_UNLIMITED)
                {
                    if (_itemInfo.sex == PlayerManager.me.sex || _itemInfo.sex == ConfigGroup.SEX_UNLIMITED)
                    {
                        CommonItemSlot rewardItem;
                        // Slots are created lazily and kept in nRewardsGood for reuse on later
                        // SetInfo calls. Each new slot sits 120 units further right of icopos, so
                        // the third slot lands at icopos.x + 240.
                        if (nRewardsGood.Count <= j)
                        {
                            Vector3 pos = icopos.transform.localPosition;
                            pos.x += j * 120;
                            rewardItem = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                            rewardItem.gameObject.transform.localPosition = pos;
                            // The parent is assigned after the position is set, and Unity's parent
                            // setter keeps the world position.
                            rewardItem.gameObject.transform.parent = transform;
                            rewardItem.gameObject.transform.localScale = icopos.transform.localScale;
                            nRewardsGood.Add(rewardItem);
                        }
                        else
                            rewardItem = nRewardsGood[j];
                        nRewardsGood[j].UpdateSlotWithNum(cfg.rewardGoods[i].goodsId, Vector3.zero, cfg.rewardGoods[i].number, nRewardsGood[j].txtItemName, true);
                        nRewardsGood[j].border.gameObject.SetActive(true);
                        nRewardsGood[j].gameObject.SetActive(true);
                        j++;
                    }

                }
            }
        }


        // The button stays enabled for every status except TimeOver and GetedReward. GetedReward
        // also swaps the button label.
        if (_respinfo.status == (int)TimeActivityGetRewardResult.TimeOver || _respinfo.status == (int)TimeActivityGetRewardResult.GetedReward)
        {
            getRewardBtn.isEnabled = false;
        }
        else
        {
            getRewardBtn.isEnabled = true;
        }
        if (_respinfo.status == (int)TimeActivityGetRewardResult.GetedReward)
            getRewardBtn.SetButtonLabel("已领取", true);

        if (checkShowProcess(act_id))
        {
            int own = process_all;
            // The target is parsed from the first condition's string value, so conditions must be
            // non-empty and hold an integer. Progress is clamped to the target, so 7 done of 5
            // reads 5/5.
            int need = int.Parse(cfg.conditions[0].value);
            if (own > need) own = need; // not more than need
            desc.text = cfg.desc + "：" + own + "/" + need;
        }
        else
            desc.text = cfg.desc;            
    }
    bool checkShowProcess(int actId)
    {
        Config.CfgActivityActivityData _cfgInfo = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(actId);
        // Progress is shown only when the activity config's isProcessBar equals 1.
        if (_cfgInfo.isProcessBar == 1)
            return true;
        else
            return false;
    }
}
