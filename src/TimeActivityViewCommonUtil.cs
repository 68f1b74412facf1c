/*
 * Holds drawing logic shared by timed activity views. setIntroduce looks up an activity's response
 * and config by id and fills its title, description, date range and either the rank label or the
 * remaining time. SetInfo sorts the response's rewards by claim status and id and writes them into
 * a pool of cloned rows. The class keeps no state of its own; the row pool belongs to the caller
 * and is passed in.
 */
using System;
using System.Collections.Generic;
using Config;
using NetProtocol;
using UnityEngine;
using Object = UnityEngine.Object;

public class TimeActivityViewCommonUtil
{
    public TimeActivityViewCommonUtil()
    {
    }

    public TimeActivityInfoResp setIntroduce(int actId,UILabel title, UILabel desc, UILabel timeDesc,
        UILabel myRankName, UILabel myRank, UISprite mySprite,UIButton rankInfo,UIButton shopLink,UILabel shopName)
    {
        TimeActivityInfoResp Resp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(actId);
        CfgActivityActivityData cfg = null;
        if (Resp != null)
        {
            cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(Resp.time_act_info.id);
            if (cfg != null)
            {
                title.text = cfg.name;
                desc.text = cfg.desc;
                // Server times are in seconds and are multiplied by 1000 before being formatted as
                // dates.
                string start = TimeManager.GetDate((Resp.time_act_info.start_time) * 1000, true);
                string end = TimeManager.GetDate((Resp.time_act_info.end_time) * 1000, true);
                string str = string.Empty;

                timeDesc.text = start + " - " + end;
                // Rank activities show the rank button and a label chosen by type; other
                // activities hide the button and show the remaining time instead.
                if (isRank(actId))
                {
                    rankInfo.gameObject.SetActive(true);
                    myRankName.text = getLableName(cfg.type, cfg.subType);
                }
                else
                {
                    rankInfo.gameObject.SetActive(false);
                    myRankName.text = "剩余时间：";
                    // Seconds until the end; e.g. end_time 1000 with server time 400 gives 600,
                    // shown in short format. Zero or less shows the ended text.
                    long nTimer = Resp.time_act_info.end_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
                    if (nTimer > 0)
                    {
                        str=ManagerTemplate<TimeManager>.instance.TimeFormat_Short((int)nTimer).ToString();
                    }
                    else
                    {
                        str = "活动已结束";
                    }
                    myRank.text=str;
                }

                // A missing address or the literal "null" hides the shop link button; otherwise
                // its state is left unchanged.
                if (cfg.shopAddress == null || cfg.shopAddress.Equals("null"))
                {
                    shopLink.gameObject.SetActive(false);
                }
                // The response is returned whether or not a config was found, so callers get it
                // even when no labels were filled.
                return Resp;
            }
        }
        return Resp;
    }


    /// <summary>
    /// Comparer that puts claimable rewards first, not-claimable ones last and any other status
    /// between; it returns -1 when reward1 comes first and 0 when both rank equally.
    /// </summary>
    private int sortRewards(TimeActivityReward reward1, TimeActivityReward reward2)
    {
        int rewardSort = 0;
        if (reward1.status == (int)ConstDefine.TimeActivityRewardStatus.STATUS_CAN_REWARD)
        {
            rewardSort = 1;
        }
        else if (reward1.status == (int)ConstDefine.TimeActivityRewardStatus.STATUS_CAN_NOT_REWARD)
        {
            rewardSort = -1;
        }
            
        int reward2Sort = 0;
        if (reward2.status == (int)ConstDefine.TimeActivityRewardStatus.STATUS_CAN_REWARD)
        {
            reward2Sort = 1;
        }
        else if (reward2.status == (int)ConstDefine.TimeActivityRewardStatus.STATUS_CAN_NOT_REWARD)
        {
            reward2Sort = -1;
        }
        if (rewardSort > reward2Sort)
        {
            return -1;
        }
        else if (rewardSort == reward2Sort)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }


    public void SetInfo(TimeActivityInfoResp Resp,GameObject nItem, List<GodArmorRankItem> nItemList)
    {
        List<TimeActivityReward> rewards = getReward(Resp);
        int len  = rewards.Count;
        rewards.Sort(delegate (TimeActivityReward sp1, TimeActivityReward sp2)
        {
            // The sort key is a status weight plus (count − reward_id), sorted descending; the
            // weights are claimable 95, STATUS_CANT_REWARD 1 and any other status −200. E.g. with
            // 5 rewards, id 3 claimable scores 97, id 1 with STATUS_CANT_REWARD scores 5 and id 2
            // with another status scores −197, giving the order 3, 1, 2. Within one status, lower
            // ids come first.
            int progress1 = len - sp1.reward_id;
            int progress2 = len - sp2.reward_id;
            int rewards1 = 0;
            if (sp1.status == (int)ConstDefine.TimeActivityRewardStatus.STATUS_CANT_REWARD)
            {
                rewards1 = 1;
            }
            else if (sp1.status == (int)ConstDefine.TimeActivityRewardStatus.STATUS_CAN_REWARD)
            {
                rewards1 = 95;
            }
            else
            {
                rewards1 = -100 -100;
            }

            int rewards2 = 0;
            if (sp2.status == (int)ConstDefine.TimeActivityRewardStatus.STATUS_CANT_REWARD)
            {
                rewards2 = 1;
            }
            else if (sp2.status == (int)ConstDefine.TimeActivityRewardStatus.STATUS_CAN_REWARD)
            {
                rewards2 = 95;
            }
            else
            {
                rewards2 = -100-100;
            }
            int sort1 = rewards1 + progress1;
            int sort2 = rewards2 + progress2;
            if (sort1 > sort2)
            {
                return -1;
            }
            else if (sort1 < sort2)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        });
        // Rows are matched to the sorted rewards by index; a reward with no reward config is
        // skipped.
        for (int i = 0; i < len; i++)
        {
            TimeActivityRewardData cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActRewardConfigByID(rewards[i].reward_id);
            if (cfg != null)
            {
                GameObject nTemp = null;         
                GodArmorRankItem nItemComponet = null;
                if (i >= nItemList.Count)
                {
                    Vector3 pos = nItem.transform.localPosition;
                    // New rows are stacked 150 units below the template per index, e.g. row 2 sits
                    // at the template's y − 300.
                    pos.y = pos.y - 150 * i;

                    // Clones share the template's parent and scale and are added to the caller's
                    // pool for reuse.
                    nTemp = Object.Instantiate(nItem);
                    nItemComponet = nTemp.GetComponent<GodArmorRankItem>();
                    nTemp.transform.parent = nItem.transform.parent;
                    nTemp.transform.localScale = nItem.transform.localScale;
                    nTemp.transform.localPosition = pos;
                    nItemList.Add(nItemComponet);
                }
                else
                {
                    nTemp = nItemList[i].gameObject;
                    nItemComponet = nItemList[i];
                }
                nTemp.SetActive(true);
                nItemComponet.SetInfo(cfg,rewards[i],rewards[i].progress,Resp.time_act_info.id);
            }
        }
    }

    private List<TimeActivityReward> getReward(TimeActivityInfoResp resp)
    {
        // Copies the rewards into a new list, so sorting leaves the response's own collection in
        // its original order.
        List<TimeActivityReward> resData = new List<TimeActivityReward>();
        foreach(TimeActivityReward info in resp.time_act_info.rewards)
        {
            resData.Add(info);
        }
        return resData;
    }

    public bool isRank(int actId)
    {
        CfgActivityActivityData cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(actId);
        // An activity counts as a rank activity when its config way is count-rank.
        if (cfg.way == (int)NewActivityManager.TimeActivityAchieve.TIME_ACT_ACHIEVE_BY_COUNT_RANK)
        {
            return true;
        }
        return false;
    }

    public string getShopPanel(int actId)
    {
        CfgActivityActivityData cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(actId);
        return cfg.shopAddress;
    }

    private string getLableName(int type, int subType)
    {
        string str = "我的排行：";
        // Each matched type and sub type pair yields my-rank, except the achievement-rank
        // treasure-find pair, which yields my-count; unmatched pairs keep the default.
        if (type == (int)NewActivityManager.TimeActivityType.TIME_ACT_TYPE_COUNT_RANK 
            && subType == (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_COLLECT_BOOKS_RANK)
        {
            str = "我的排行：";
        }
        else if (type == (int)NewActivityManager.TimeActivityType.TIME_ACT_TYPE_CONSUME_RANK 
            && subType == (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_CONSUME_GOLD_RANK)
        {
            str = "我的排行：";
        }
        else if (type == (int)NewActivityManager.TimeActivityType.TIME_ACT_TYPE_ACHIEVEMENT_RANK 
            && subType == (int)NewActivityManager.TimeActivitySubType.TIME_ACT_SUB_TREASURE_FIND_RANK)
        {
            str = "我的次数：";
        }
        return str;
    }
}
