/*
 * Displays one teamwork reward row. SetInfo stores the reward config and the server entry, shows
 * the description, and lays out item slots for reward goods that match the player's career and
 * sex. It then enables or hides the claim button according to the entry's p_state. Clicking the
 * button while p_state is 1 disables it and sends a TeamworkRewardReq for the entry's id. SetInfo
 * must run before any click, because the click handler reads the stored entry.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using Config;

public class BangHuiActHelpItem : MonoBehaviour {

    public GameObject icopos;
    public UILabel nDesRewardtxt;
    public UIButton nGetRewardBt;

    public UILabel nBangHuiLable;

    private TimeActivityRewardData _cfginfo;
    private ActInfo _respinfo;

    List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();
	// Use this for initialization
	void Start () {
        // Assigning with = replaces any handler already on the listener instead of adding a second
        // one.
        nGetRewardBt.GetComponent<UIEventListener>().onClick = GetRewardBt;
	}

    private void GetRewardBt(GameObject go)
    {
        if (_cfginfo != null)
        {
            if (_respinfo.p_state == 1)
            {
                // The button is disabled at once so repeated clicks send no further requests; the
                // next SetInfo sets it again from the new state.
                nGetRewardBt.isEnabled = false;
                TeamworkRewardReq req = new TeamworkRewardReq();
                // The request carries the entry id cast to a byte.
                req.id = (byte)_respinfo.id;
                ProtocolManager.instance.SendMessage((int)ProtoID.TeamworkRewardReq, req);
            }
        }
    }

    public void SetInfo(TimeActivityRewardData cfg, ActInfo resp)
    {

        _cfginfo = cfg;
		_respinfo = resp;

        nDesRewardtxt.text = cfg.desc;
        nBangHuiLable.text = string.Empty;
        // itemcount counts only the goods that pass the filters, so shown slots pack left without
        // gaps. For example, if goods 0 is filtered out, goods 1 fills slot 0.
        int itemcount = 0;
        for (int i = 0; i < cfg.rewardGoods.Count; i++)
        {
            Goodscfg cfggoods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.rewardGoods[i].goodsId);
            if(cfggoods != null)
            {
                // Goods are shown only when career and sex each match the player or are marked
                // unlimited.
                if (cfggoods.career == PlayerManager.me.career || cfggoods.career == ConfigGroup.CAREER_UNLIMITED)
                {
                    if(cfggoods.sex == PlayerManager.me.sex || cfggoods.sex == ConfigGroup.SEX_UNLIMITED)
                    {
                        CommonItemSlot item = null;
                        if(nRewardsGood.Count <= itemcount)
                        {
                            Vector3 locpos = icopos.transform.localPosition;
                            // Each new slot is offset 120 units to the right of icopos per shown
                            // index.
                            locpos.x += itemcount*120;
                            item = ManagerTemplate<UIManager>.instance.createItemSlot(icopos,UIManager.ObjectType.OT_ITEM);
                            item.gameObject.transform.localPosition = locpos;
                            item.gameObject.transform.localScale = icopos.transform.localScale;
                            nRewardsGood.Add(item);
                        }else{
                            item = nRewardsGood[itemcount];
                        }
						nRewardsGood[itemcount].UpdateSlotWithNum(cfg.rewardGoods[i].goodsId, Vector3.zero, cfg.rewardGoods[i].number, nRewardsGood[itemcount].txtItemName, true, -1,false);
                        nRewardsGood[itemcount].border.gameObject.SetActive(true);
                        nRewardsGood[itemcount].gameObject.SetActive(true);
                            itemcount++;
                    }
                }
            }
        }

		// p_state 0 and 2 disable the button. Any other value, including 1, enables it.
		if (_respinfo.p_state == 0 || _respinfo.p_state==2)
        {
            nGetRewardBt.isEnabled = false;
        }
        else
        {
            nGetRewardBt.isEnabled = true;
        }
		
		// p_state 2 also hides the button entirely; every other state keeps it visible.
		if (_respinfo.p_state== 2)//领取
        {
            nGetRewardBt.gameObject.SetActive(false);
        }
        else
        {
            nGetRewardBt.gameObject.SetActive(true);
        }

        // Progress is capped at the target parsed from the first condition; for example, progress
        // 12 against a target of 10 becomes 10. int.Parse throws if that value is not numeric.
        int jifen = resp.progress;
        int Total = int.Parse(cfg.conditions[0].value);
        if (jifen > Total)
        {
            jifen = Total;
        }
    }
}
