/*
 * Displays one guild PK reward row. SetInfo shows the reward description, and when the first
 * condition's value is 3 or less it appends the entry's guild name and shows its honour value. It
 * then lays out item slots for reward goods that match the player's career and sex, packing them
 * left as the teamwork row does. The rank-1 entry also updates a static value shared by every row.
 */
using UnityEngine;
using System.Collections.Generic;

using PrireLin.Managers;
using NetProtocol;
using Config;
public class BangHuiPKtem : MonoBehaviour {

    public GameObject icopos;
    public UILabel nDesRewardtxt;
    public UILabel nHonerDec;


    private TimeActivityRewardData _cfginfo;
    private GuildPkRank _respinfo;

    List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Static, so all rows share it. It is set to 1.2 times the rank-1 entry's value when that row
    /// is filled; for example, a value of 500 gives 600.
    /// </summary>
    static float maxValue = 1;
    private void GetRewardBt(GameObject go)
    { 
    }

    public void SetInfo(TimeActivityRewardData cfg, GuildPkRank resp)
    {

        _cfginfo = cfg;
        _respinfo = resp;
        // int.Parse throws if the first condition's value is not numeric, or if conditions is
        // empty.
        if (int.Parse(cfg.conditions[0].value) <= 3)
        {
            nDesRewardtxt.text = cfg.desc + resp.guild_name;
            nHonerDec.text = "荣誉值：" + resp.value.ToString();
        }
        else
        {
            nDesRewardtxt.text = cfg.desc;
            nHonerDec.text = string.Empty;
        }
        // Counts only the goods that are shown, so the slots have no gaps.
        int itemcount = 0;
        for (int i = 0; i < cfg.rewardGoods.Count; i++)
        {
            Goodscfg cfggoods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.rewardGoods[i].goodsId);
            if (cfggoods != null)
            {
                if (cfggoods.career == PlayerManager.me.career || cfggoods.career == ConfigGroup.CAREER_UNLIMITED)
                {
                    if (cfggoods.sex == PlayerManager.me.sex || cfggoods.sex == ConfigGroup.SEX_UNLIMITED)
                    {
                        CommonItemSlot item = null;
                        if (nRewardsGood.Count <= itemcount)
                        {
                            Vector3 locpos = icopos.transform.localPosition;
                            // Each new slot is offset 120 units to the right per shown index.
                            locpos.x += itemcount * 120;
                            item = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                            item.gameObject.transform.localPosition = locpos;
                            item.gameObject.transform.localScale = icopos.transform.localScale;
                            nRewardsGood.Add(item);
                        }
                        else
                        {
                            item = nRewardsGood[itemcount];
                        }
                        nRewardsGood[itemcount].UpdateSlotWithNum(cfg.rewardGoods[i].goodsId, Vector3.zero, cfg.rewardGoods[i].number, nRewardsGood[itemcount].txtItemName, true, -1, false);
                        nRewardsGood[itemcount].border.gameObject.SetActive(true);
                        nRewardsGood[itemcount].gameObject.SetActive(true);
                        itemcount++;
                    }
                }
            }
        }

        string proTips = string.Empty;


        if (resp.rank==1)
        {
            maxValue = resp.value * 1.2f;
        }
    }
}
