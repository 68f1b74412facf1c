/*
 * Shows one reward row of the daily recharge view. SetInfo stores the reward config, the server
 * entry and the shared flag, fills item slots with the goods that match the player's career and
 * sex, and sets which buttons show. The claim button sends request 20028 with the entry's id, but
 * only while the entry is PAY_CAN_GIVE. The recharge button starts a payment sized from the
 * config's first condition unless the flag is set. Both click handlers read the fields that
 * SetInfo stores, so SetInfo must run before either button is used.
 */
using PrireLin.Managers;
using NetProtocol;
using System;
using System.Collections.Generic;
using Config;
using UnityEngine;

public class DailyFirstRewardItem : MonoBehaviour
{
    public GameObject icopos;
    public UILabel nDesRewardtxt;
    public UIButton nGetRewardBt;
    public UIButton nRewardBt;
    public UILabel nRewardLabel;
    public UISprite nisOverSp;
    public UILabel rewardItemName;
    

    private RechargeConsumeActivityRewardData _cfginfo;
    private ActInfo _respinfo;
    private bool isHasDone;
    /// <summary>
    /// Slots are created on demand and reused; index i in SetInfo counts only goods that pass the
    /// career and sex checks.
    /// </summary>
    private List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nGetRewardBt).onClick = RechargeBt;
        Pool.GetComponent<UIEventListener>(nRewardBt).onClick = OnClickRewardBt;
    } 
    void OnClickRewardBt(GameObject go)
    {
        if(_respinfo.p_state == (int)RP_state.PAY_CAN_GIVE)
        {
            DayChargeActivityRewardReq send = new DayChargeActivityRewardReq();
            // The id is cast to byte for the request.
            send.id = ( byte) _respinfo.id ;
            ProtocolManager.instance.SendMessage(20028, send);
        }
    }

    
    void RechargeBt(GameObject go)
    {
        if(null != _cfginfo && !isHasDone)
        {
            // The first condition's value is multiplied by 100 before RechargeRmb, so a value of 6
            // passes 600; conditions must hold at least one entry.
            ManagerTemplate<RechargeManager>.instance.RechargeRmb(_cfginfo.conditions[0].value * 100);
        }
        
    }

    public void SetInfo(RechargeConsumeActivityRewardData cfg,ActInfo resp,bool misHasDone)
    {
        _cfginfo = cfg;
        _respinfo = resp;
        isHasDone = misHasDone;
        
        nDesRewardtxt.text = cfg.desc;
        int i = 0;
        // Requires a reward group whose career matches the player's; Find returns null when there
        // is none.
        List<RechargeConsumeActivityRewardGoods> tempList = cfg.rewardGoods.Find(e => e.career == PlayerManager.me.career).goods;
        for (int j= 0; j < tempList.Count; j ++)
        {
            Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(tempList[j].goodsId);
            if(null != goods)
            {
                // Goods restricted to another career or sex are skipped without using a slot, so i
                // can fall behind j.
                if (goods.career != ConfigGroup.CAREER_UNLIMITED)
                {
                    if (goods.career != PlayerManager.me.career)
                        continue;
                }

                if (goods.sex != ConfigGroup.SEX_UNLIMITED)
                {
                    if (goods.sex != PlayerManager.me.sex)
                        continue;
                }

                CommonItemSlot script = null;
                //判断是否有这个Item，没有则复制一个
                if (nRewardsGood.Count <= i)
                {
                    Vector3 pos = icopos.transform.localPosition;
                    // Each new slot sits 120 units to the right per index; for example, the third
                    // slot (i = 2) goes at the icopos x plus 240.
                    pos.x += i * 120;
                    script = ManagerTemplate<UIManager>.instance.createItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                    script.gameObject.transform.localPosition = pos; 
                    script.gameObject.transform.localScale = icopos.transform.localScale;
                    nRewardsGood.Add(script);
                }
                else
                {
                    script = nRewardsGood[i];
                }

                // The label is overwritten for each goods item, so it ends up showing the last one
                // that passed the checks.
                rewardItemName.text = goods.goodsName;
                nRewardsGood[i].UpdateSlotWithNum(cfg.rewardGoods.Find(e => e.career == PlayerManager.me.career).goods[j].goodsId,
                                                Vector3.zero,
                                                cfg.rewardGoods.Find(e => e.career == PlayerManager.me.career).goods[j].number,
                                                nRewardsGood[i].txtItemName,
                                                true);
                nRewardsGood[i].border.gameObject.SetActive(true);
                nRewardsGood[i].gameObject.SetActive(true);
                ++i;
            }
        }


        // Slots beyond this call's goods count are hidden, which covers a reused row that now has
        // fewer rewards.
        for (int k = i; k < nRewardsGood.Count; k++)
        {
            nRewardsGood[k].gameObject.SetActive(false);
        }

        //不可领取
        if(_respinfo.a_state == 5)
        {
            // Recharge stays enabled only when a_state is neither 5 nor 1 and no entry in the list
            // is claimed or claimable.
            nGetRewardBt.isEnabled = false;
        }
        else if(_respinfo.a_state == 1
                || isHasDone)
        {
            nGetRewardBt.isEnabled = false;
        }
        else
        {
            nGetRewardBt.isEnabled = true;
        }
        
        // The claim button shows for every state except PAY_NOT_GIVE and is disabled once
        // PAY_GIVE. The recharge button shows only for PAY_NOT_GIVE, so exactly one of the two is
        // visible.
        nRewardBt.gameObject.SetActive(_respinfo.p_state != (int)RP_state.PAY_NOT_GIVE);
        nRewardBt.isEnabled = _respinfo.p_state != (int)RP_state.PAY_GIVE;
        if (_respinfo.p_state == (int)RP_state.PAY_GIVE) 
        {
            nRewardLabel.text = "已领取";
        }
        else
        {
            nRewardLabel.text = "领   取";
        }
        nGetRewardBt.gameObject.SetActive(_respinfo.p_state == (int)RP_state.PAY_NOT_GIVE);
    }
}
