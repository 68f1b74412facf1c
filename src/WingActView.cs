/*
 * Shows the wing activity: description and time text from the feedback control config, plus one
 * reward row per non-expired entry of the wing activity response. On enable it reads the cached
 * response from MountManager and listens for wing activity responses, which redraw the rows; on
 * disable it stops listening. Rows are cloned from a hidden template and kept for reuse. The go-to
 * button opens the wing panel only when that UI is open to the player, with a close parameter
 * naming the festival panel and its feedback index.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class WingActView : UIViewBase
{
    public GameObject nItem;
    public UIButton nGotoBt;
    public UILabel nActDestxt;
    public UILabel nActTimetxt;
    public UIScrollView nScroll;
    private Config.FeedbackControlCfg cfg;
    private WingActInfoResp Resp;
    List<WingActRewardItem> nItemList = new List<WingActRewardItem>();
    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(nGotoBt).onClick = GotoMountPanel;
        nItem.SetActive(false);
        ManagerTemplate<MountManager>.instance.UpdateRed_WingAct(true);
    }

    void GotoMountPanel(GameObject go)
    {
        // When the wing UI is not open to the player, a tip is shown instead of the panel.
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI((int)OpenUIConfig.OpenUIType.NEW_WING_DESC))
        {
			CloseParam close = new CloseParam();
			close.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
			close.funEx = FestivalComPanel.BTN_FEED_ACT_INDEX.ToString();
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Wing/WingNewPanel", true, "0", 0, close);
        }else
        {
			TipsManager.ShowTip(311);
        }
    }

    void OnEnable()
    {
        ProtocolManager.instance.AddProtocolListent((int)ProtoConfig.PRO_WING_ACTIVITY_RESPONSE, OnGetWingActResp);

        // cfg is refreshed only when a cached response exists; with no response nothing is drawn,
        // but the scroll view is still reset.
        Resp = ManagerTemplate<MountManager>.instance.nWingActResp;

        if (Resp != null)
        {
            cfg = ManagerTemplate<MountManager>.instance.GetFeedBackActControlCfgByid(Resp.act_id);
        }
        if (cfg != null && Resp != null)
        {
            nActDestxt.text = cfg.activityDesc;
            nActTimetxt.text = cfg.timeDesc;
            SetInfo();
        }
        nScroll.ResetPosition();
        
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent((int)ProtoConfig.PRO_WING_ACTIVITY_RESPONSE, OnGetWingActResp);
    }

    void OnGetWingActResp(params object[] args)
    {
        // The response is read from the second argument; a missing or wrongly typed one sets Resp
        // to null and skips the redraw.
        Resp = args[1] as WingActInfoResp;
        if (Resp != null)
        {
            SetInfo();
        }
    }

    public void SetInfo()
    {
        //前排序
        List<MountActivityInfo> acts = SortTheResp(Resp);
        // Rows past the new count are hidden before the early return, so an empty list still
        // clears rows from an earlier draw.
        for (int j = acts.Count; j < nItemList.Count; j++)
        {
            nItemList[j].gameObject.SetActive(false);
        }

        if (acts.Count <= 0)
        {
            return;
        }

        // Rows are reused by index and new rows are placed 145 units below the template per index;
        // a row whose reward config is missing is skipped, leaving a gap.
        for (int i = 0; i < acts.Count; ++i)
        {
            Config.FbRewardCfg cfg = ManagerTemplate<MountManager>.instance.GetFeedBackActRewardCfgByid(acts[i].id);
            if (cfg != null)
            {
                GameObject item = null;
                WingActRewardItem nitem = null;

                if (i >= nItemList.Count)
                {
                    var newpos = nItem.transform.localPosition;
                    newpos.y -= 145 * i;
                    item = GameObject.Instantiate(nItem);
                    nitem = item.GetComponent<WingActRewardItem>();
                    item.transform.parent = nItem.transform.parent;
                    item.transform.localScale = nItem.transform.localScale;
                    item.transform.localPosition = newpos;
                    nItemList.Add(nitem);
                }
                else
                {
                    item = nItemList[i].gameObject;
                    nitem = nItemList[i];
                }
                item.SetActive(true);
                nitem.SetInfo(cfg, acts[i]);
            }
        }
    }

    List<MountActivityInfo> SortTheResp(WingActInfoResp resp)
    {
        List<MountActivityInfo> acts = new List<MountActivityInfo>();

        // Expired entries are dropped before sorting, so rewardcount is the number of remaining
        // entries.
        for (int i = 0; i < resp.activity_infos.Length; ++i)
        {
            if (resp.activity_infos[i].a_state != (int)MountManager.ACT_STATUS.EXPIRED)
            {
                acts.Add(resp.activity_infos[i]);
            }
        }

        int rewardcount = acts.Count;

        acts.Sort((sp1, sp2) =>
        {
            // The sort key is a state weight plus rewardcount minus id, highest first: claimable
            // 95, not reached 1, anything else -200. With three entries, id 1 claimable scores
            // 95+2=97, id 2 not reached scores 1+1=2 and id 3 claimed scores -200+0=-200, which
            // gives that order. Within one state, lower ids come first. State outranks id only
            // while ids differ by less than the weight gap, e.g. 94 between claimable and not
            // reached.
            int idWeight1 = rewardcount - sp1.id;
            int idWeight2 = rewardcount - sp2.id;
            int stateWeight1;

            if (sp1.p_state == (int)MountManager.PLAYER_REWARD_STATUS.NOT_ACT)
            {
                stateWeight1 = 1;
            }
            else if (sp1.p_state == (int)MountManager.PLAYER_REWARD_STATUS.CAN_GET_AWARD)
            {
                stateWeight1 = 95;
            }
            else
            {
                stateWeight1 = -200;
            }

            int stateWeight2;
            if (sp2.p_state == (int)MountManager.PLAYER_REWARD_STATUS.NOT_ACT)
            {
                stateWeight2 = 1;
            }
            else if (sp2.p_state == (int)MountManager.PLAYER_REWARD_STATUS.CAN_GET_AWARD)
            {
                stateWeight2 = 95;
            }
            else
            {
                stateWeight2 = -200;
            }

            int score1 = stateWeight1 + idWeight1;
            int score2 = stateWeight2 + idWeight2;
            // Returning -1 for the higher score puts it first; equal scores have no guaranteed
            // order because List.Sort is unstable.
            if (score1 > score2)
            {
                return -1;
            }
            else if (score1 < score2)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        );

        return acts;
    }
}
