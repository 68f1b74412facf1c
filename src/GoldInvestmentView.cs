/*
 * Shows the open-server gold investment activity: the time window, a progress bar with tier
 * markers built from the invest config table, the player's invested and projected gold, and a
 * ranking list. The view registers with NewActivityManager in Awake and unregisters in OnDestroy.
 * While registered, the manager pushes data through UpdateData as an UpdateType tag plus a
 * response object, or through BaseUpdateData for the title. Start and later OnEnable calls ask the
 * manager for a refresh. UpdateInfo and UpdateState share currentGold and currentRate, so
 * whichever arrives last recomputes the projected gold from the newest pair.
 */
using System.Collections.Generic;
using Config;
using NetProtocol;
using UnityEngine;

public class GoldInvestmentView : UIViewBase , IViewDataUpdate
{
    /// <summary>
    /// Tag passed as args[0] to UpdateData; it picks which response type args[1] holds.
    /// </summary>
    public enum UpdateType
    {
        State , Rank , Info , Title
    }
    public UILabel txtOpenTime;

    public UILabel txtRewardTime;

    public UITexture texBG;

    public GameObject nGold1;

    public GameObject nGold2;

    public GameObject nGold3;

    public UILabel txtMyGold;

    public UILabel txtCheckInGold;

    public UIButton btnRecharge;

    public UIButton btnCheckIn;

    public UIProgressBar barProgress;

    public UIGrid gridList;

    public GameObject infoItemTemplate;

    public GameObject progressItemTemplate;

    /// <summary>
    /// Set in Start, so that the first OnEnable, which Unity runs before Start, does not request a
    /// refresh twice.
    /// </summary>
    private bool isInited;

    /// <summary>
    /// Last invested amount from UpdateInfo, kept so UpdateState can recompute the projected gold.
    /// </summary>
    private int currentGold;

    /// <summary>
    /// Bonus percentage from the last global state; UpdateInfo reads it, so it is 0 until a state
    /// arrives.
    /// </summary>
    private int currentRate;

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(btnRecharge).onClick = OnClickedRecharge;
        Pool.GetComponent<UIEventListener>(btnCheckIn).onClick = OnClickedbtnCheckIn;
        InitProgressView();
        // Registers under the invest activity key so the manager can push data into UpdateData;
        // paired with the "remove" call in OnDestroy.
        ManagerTemplate<NewActivityManager>.instance.SetActivityViewDataBundle(NetProtocol.ENUM_NEW_ACTIVITY.ENUM_NEW_ACTIVITY_OPEN_SERVER_INVEST, this , "add");
    }

    void Start()
    {
        isInited = true;
        ManagerTemplate<NewActivityManager>.instance.UpdateInvestView();
    }

    void OnDestroy()
    {
        ManagerTemplate<NewActivityManager>.instance.SetActivityViewDataBundle(NetProtocol.ENUM_NEW_ACTIVITY.ENUM_NEW_ACTIVITY_OPEN_SERVER_INVEST, this , "remove");
        
    }

    /// <summary>
    /// Clones the marker template once per config row, labels the clone with min/10000 and the
    /// row's rate, and places it on the bar by the row's progress percentage. For example, min
    /// 500000 shows as 50. The template itself is hidden afterwards.
    /// </summary>
    private void InitProgressView()
    {
        List<OpenServerInvest> dataList = ManagerTemplate<NewActivityManager>.instance.nInvestGoldConfigTbl.data;

        foreach(OpenServerInvest temp in dataList)
        {
            // Rows with min 0 get no marker.
            if(temp.min==0)
            {
                continue;
            }

            GameObject go = NGUITools.AddChild(progressItemTemplate.transform.parent.gameObject , progressItemTemplate);

            ProgressItemView pi = go.GetComponent<ProgressItemView>();

            int vaule = temp.min/10000;
            int pro = temp.rate;

            pi.SetInfo(vaule , pro);

            go.transform.localPosition = new Vector3(GetPosition(temp.progress) , progressItemTemplate.transform.localPosition.y , progressItemTemplate.transform.localPosition.z);

        }
        progressItemTemplate.SetActive(false);
    }

    /// <summary>
    /// Maps a 0–100 percentage to a local x of -441 + 5.76 * value: 0 gives -441, 50 gives -153 and
    /// 100 gives 135.
    /// </summary>
    private float GetPosition(int value)
    {
        return -441f - (-576*value/100f);
    }


    private void OnClickedRecharge(GameObject go)
    {
        // Passes the open-server panel path to the recharge panel in a CloseParam.
        CloseParam cp = new CloseParam();
        cp.name = "UI/Prefab/ExcitingAct/OpenServiceComPanel";
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, "", 0, cp, 100, false);
    }

    private void OnClickedbtnCheckIn(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.INVEST_GOLD_DIALOG, false, "", 0, null, 100, false);
    }

    public override void BaseUpdateData(object da)
    {
        UpdateTitle(da as NetProtocol.TimeActivityInfoResp);
    }

    /// <summary>
    /// args[1] is cast with 'as', so a response of the wrong type arrives as null, which
    /// UpdateInfo, UpdateState and UpdateRank return early on. The method returns true for every
    /// tag.
    /// </summary>
    public bool UpdateData(params object[] args)
    {
        UpdateType type = (UpdateType)args[0];
        switch(type)
        {
            case UpdateType.Info:
                UpdateInfo(args[1] as OpenServerInvestStateResp);
                break;
            case UpdateType.State:
                UpdateState(args[1] as OpenServerInvestGlobalStateResp);
                break;
            case UpdateType.Rank:
                UpdateRank(args[1] as OpenServerInvestRankResp);
                break;
            case UpdateType.Title:
                UpdateTitle(args[1] as TimeActivityInfoResp);
                break;
        }
        return true;
        
    }

    private void UpdateTitle(NetProtocol.TimeActivityInfoResp resp)
    {
        txtOpenTime.text = ManagerTemplate<TimeManager>.instance.GetDateByFormat(resp.time_act_info.start_time, "MM月dd日 HH:mm") + "~" +
                           ManagerTemplate<TimeManager>.instance.GetDateByFormat(resp.time_act_info.end_time, "MM月dd日 HH:mm");
        // Both buttons are enabled only while the activity status is 2.
        btnCheckIn.isEnabled = resp.time_act_info.status == 2;
        btnRecharge.isEnabled = resp.time_act_info.status == 2;
    }

    private void UpdateInfo(NetProtocol.OpenServerInvestStateResp data)
    {
        if(data==null)
        {
            return;
        }
        currentGold = data.num;
        txtCheckInGold.text = data.num.ToString();

        // Projected gold is invested * (100 + rate) / 100, so 1000 invested at rate 10 shows 1100.
        txtMyGold.text = (data.num * (100 + currentRate) / 100f).ToString();
    }

    /// <summary>
    /// Turns the global invested total into a bar percentage from the first config row whose range
    /// holds it. The first row gives half its progress; a later row adds half the gap from the
    /// previous row's progress to its own. For example, with progresses 20 and 50, a total inside
    /// the second row gives (50-20)/2+50 = 65. A total equal to a row's min returns that row's
    /// progress, and no match gives 0.
    /// </summary>
    private int GetProgressByRate(int total)
    {
        List<OpenServerInvest> infoTbl = ManagerTemplate<NewActivityManager>.instance.nInvestGoldConfigTbl.data;

        for(int i = 0 ; i < infoTbl.Count ; i ++)
        {
            OpenServerInvest temp = infoTbl[i];
            // Both bounds are strict, so a total equal to max matches only through another row's
            // min.
            if(temp.min < total && temp.max > total)
            {
                if(i == 0)
                {
                    return temp.progress/2;
                }else
                {
                    return (temp.progress - infoTbl[i-1].progress)/2 + temp.progress;
                }
            }else if(temp.min == total)
            {
                return temp.progress;
            }
        }

        return 0;
    }

    private void UpdateState(NetProtocol.OpenServerInvestGlobalStateResp data)
    {
        if(data==null)
        {
            return;
        }
        currentRate = data.rate;
        // Scales the 0–100 percentage to the bar's 0–1 range.
        barProgress.value = GetProgressByRate(data.total) / 100f;
        txtCheckInGold.text = currentGold.ToString();
        
        txtMyGold.text = (currentGold * (100 + currentRate) / 100f).ToString();
        // Exactly one of the three gold images ends up shown: rate 5 or less picks the first,
        // exactly 10 picks the second, and any other rate picks the third.
        nGold1.gameObject.SetActive(false);
        nGold2.gameObject.SetActive(false);
        nGold3.gameObject.SetActive(false);
        if(data.rate<=5)
        {
            nGold1.gameObject.SetActive(true);
        }else if(data.rate == 10)
        {
            nGold2.gameObject.SetActive(true);
        }else
        {
            nGold3.gameObject.SetActive(true);
        }
    }

    void OnEnable()
    {
        if(isInited)
        {
            ManagerTemplate<NewActivityManager>.instance.UpdateInvestView();
        }
        if(!infoItemTemplate.activeInHierarchy)
        {
            infoItemTemplate.SetActive(false);
        }
    }

    /// <summary>
    /// Reuses pooled rows: every existing row is reset, then row i is filled from player i. New
    /// rows are cloned from the template only when the pool is short. Rows past the new list stay
    /// active but blank. A null or empty player list leaves the current rows untouched.
    /// </summary>
    private void UpdateRank(OpenServerInvestRankResp data)
    {
        if(data==null)
        {
            return;
        }
        if(data.players==null)
        {
            return;
        }
        if(data.players.Length==0)
        {
            return;
        }
        foreach(GoldInvestRankInfoItem temp in itemList)
        {
            temp.Reset();
        }
        for(int i = 0 ; i < data.players.Length; i ++)
        {
            GameObject go = null;
            if(itemList.Count <= i)
            {
                go = NGUITools.AddChild(gridList.gameObject , infoItemTemplate);
                itemList.Add(go.GetComponent<GoldInvestRankInfoItem>());
            }else
            {
                go = itemList[i].gameObject;
            }
            go.GetComponent<GoldInvestRankInfoItem>().SetInfo(data.players[i]);
            go.SetActive(true);
        }
        infoItemTemplate.SetActive(false);
        gridList.Reposition();
    }

    /// <summary>
    /// Pool of ranking rows; UpdateRank grows it and never shrinks it.
    /// </summary>
    List<GoldInvestRankInfoItem> itemList = new List<GoldInvestRankInfoItem>();
}
