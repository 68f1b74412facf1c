/*
 * Shows one opening-server ranking activity. SetInfo stores the server response, fills the date
 * range and the player's own rank, and looks up the activity config by id. SetInfoResp then fills
 * the player's value and one reward row per configured reward. Reward rows are cloned from the
 * hidden nItem template the first time they are needed and are reused on later calls, so the list
 * only grows. Each reward row reports through an out flag whether it is a guild reward. The rank
 * button opens the rank sub-view with the stored response, so SetInfo must have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using System;
using System.Linq;
public class OpenServicePage : UIViewBase
{

    [SerializeField]
    public UILabel nMyRank;

    [SerializeField]
    public UILabel nMyPower;

    [SerializeField]
    public UILabel nMyPowerName;

    [SerializeField]
    public UILabel nTime;

    [SerializeField]
    public UIButton nCheckRank;

    [SerializeField]
    public UIButton nChargeBt;

    [SerializeField]
    public GameObject nItem;

    [SerializeField]
    public ClonePrefab nRankClone;


    /// <summary>
    /// Reward rows created so far. Index i holds the row for os.rewards[i], and rows are reused
    /// rather than destroyed.
    /// </summary>
    List<OpenServiceRewardItem> nOpenServiceRewardList = new List<OpenServiceRewardItem>();

    String[] txtname;
    private int mfunEx;
    Config.OpenServerActivityConfig os = null;
    NetProtocol.OpenActivityRank openserviceResp = null;
    /// <summary>
    /// 判断公会
    /// </summary>
    bool isGuilds = false;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nCheckRank).onClick = OnClickbtnRank;
        Pool.GetComponent<UIEventListener>(nChargeBt).onClick = OnClickbtnCharge; 
        // The template itself stays hidden; only its clones are shown.
        nItem.SetActive(false);
    }


    void OnClickbtnRank(GameObject go)
    {
        nRankClone.SetActive(true);
        OpenServiceRank rankPage = (nRankClone.instance as OpenServiceRank);
        // Passes the stored rank list, the config name as the title, the player's own rank, and
        // the guild flag left by the last reward row.
        rankPage.SetInfo(openserviceResp.rank, os.name, openserviceResp.my_rank.rank, isGuilds);
    }

    void OnClickbtnCharge(GameObject go)
    {
        CloseParam param3 = new CloseParam();
        param3.name = "UI/Prefab/ExcitingAct/OpenServiceComPanel";
        UIManager.instance.ShowUIPanel("UI/Prefab/Npc/ShopComPanel", true, "4", 0, param3, 100);
    }

    public void SetInfo(int index, NetProtocol.OpenActivityRank resp)
    {
        if (resp != null)
        {
            openserviceResp = resp;
            mfunEx = index - 1;

            // Start and end times arrive in seconds and are multiplied by 1000L to give
            // milliseconds as a long; for example, 3600 becomes 3600000.
            string begintime = TimeManager.GetDate(resp.info.start_time * 1000L, true);
            string endtime = TimeManager.GetDate(resp.info.end_time * 1000L, true);
            nTime.text = begintime + " - " + endtime;

            // A rank of 0 means the player is not on the board, so a fixed label is shown instead
            // of a number.
            if (resp.my_rank.rank == 0)
            {
                nMyRank.text = "未上榜";
            }
            else
            {
                nMyRank.text = resp.my_rank.rank.ToString() + "名[-]";
            }

            os = NewActivityManager.instance.GetOpenServiceInfo(index);
            SetInfoResp();
        }

    }

    void SetInfoResp()
    {
        if (os != null)
        {
            // desc holds a label and an optional suffix separated by '#'. For "A#B" the label is A
            // and the value text is the value followed by B; without '#', only the value is shown.
            txtname = os.desc.Split('#');
            nMyPowerName.text = txtname[0];
            if (txtname.Length > 1)
            {
                nMyPower.text = openserviceResp.my_rank.value.ToString() + txtname[1];
            }
            else
            {
                nMyPower.text = openserviceResp.my_rank.value.ToString();
            }
            
            for (int i = 0; i < os.rewards.Count; i++)
            {
                GameObject go = null;
                OpenServiceRewardItem item = null;
                if (i >= nOpenServiceRewardList.Count)
                {
                    Vector3 position = nItem.transform.localPosition;

                    // Each new row sits 135 units below the template per index, so row 2 is at
                    // template y - 270.
                    position.y = position.y - 135 * i;

                    go = Instantiate(nItem);
                    item = go.GetComponent<OpenServiceRewardItem>();
                    go.transform.parent = nItem.transform.parent;
                    go.transform.localScale = nItem.transform.localScale;


                    go.transform.localPosition = position;
                    nOpenServiceRewardList.Add(item);
                }
                else
                {
                    go = nOpenServiceRewardList[i].gameObject;
                    item = nOpenServiceRewardList[i];
                }
                go.SetActive(true);
                // isGuilds is overwritten on every pass, so it ends up holding the flag of the
                // last reward row.
                item.SetInfo(os.rewards[i], out isGuilds);
            }
        }
    }
}
