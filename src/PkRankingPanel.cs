/*
 * Shows the King PK settlement ranking and counts down to the forced exit. SetData fills a pooled
 * list of RankingItem rows and starts a one-second UpDateTime timer, and SetMyRankData fills the
 * player's own row. Both responses are also kept in static fields, so ReOpenRankingPanel can
 * rebuild the panel from DungeonsManager. The quit request is sent when the countdown ends or when
 * the panel is disabled, and _beenSendQuite records that it was already sent.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;
using System.Linq;
using PrireLin.Managers;
using Config;

public class PkRankingPanel : Panel
{
    public UIGrid rankingView;
    public RankingItem item;
    public UILabel MyRankingLabel;
    public UILabel MyRewardLabel;
    public UILabel TimeLabel;
    public UIButton closeBtn;
    public RankingItem myRankingItem;
    public List<RankingItem> rankingList;

    private long timeSpan = 0;
    private bool isClickBySelf = false;
    /// <summary>
    /// Set only by the countdown path, so _OnDisable does not repeat the quit request.
    /// </summary>
    private bool _beenSendQuite = false;//是否已经给服务器发送退出消息
    /// <summary>
    /// Static, so the cached responses are shared by every instance and reachable from the static
    /// reopen path; ReSet clears them.
    /// </summary>
    private static PkSceneRewardResp nPkSceneRewardResp;
    private static PkSceneMyRewardResp nPkSceneMyRewardResp;

    protected override void _Awake()
    {
        item.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(closeBtn.gameObject).onClick = OnClickCloseBtn;
        //3S比赛采用右上计时器
        MyRewardLabel.gameObject.SetActive(false);
    }

    public void OnClickCloseBtn(GameObject go)
    {
        // Clearing the cached settlement data first means a later ReOpenRankingPanel will not show
        // this panel again; disabling then runs _OnDisable, which sends the quit request.
        ReSet();
        CancelInvoke("UpDateTime");
        gameObject.SetActive(false);  
    }

    public void SetMyRankData(PkSceneMyRewardResp resp)
    {
        nPkSceneMyRewardResp = resp;
        myRankingItem.SetInfo(resp.rank);
        MyRankingLabel.text = "我的排名：" + resp.rank.rank + "名";
        MyRewardLabel.text = "排名获得的战功：" + resp.rank.reward;
    }

    public void SetData(PkSceneRewardResp resp)
    {
        nPkSceneRewardResp = resp;
        // Whole seconds from the current server time to the kick time.
        timeSpan = resp.kick_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        // Starts immediately and repeats every second.
        InvokeRepeating("UpDateTime", 0, 1);

        //进入界面时如果之前已经生成20个则不再生成
        if (resp.rank.Count() > rankingList.Count)
        {
            // The row pool grows only to the largest count seen and never shrinks.
            for (int i = rankingList.Count; i < resp.rank.Count(); i++)
            {
                GameObject itemInstant = GameObject.Instantiate(item.gameObject);
                itemInstant.transform.parent = rankingView.transform;
                itemInstant.transform.localPosition = Vector3.zero;
                itemInstant.transform.localScale = Vector3.one;
                itemInstant.SetActive(true);
                RankingItem rankingInfo = itemInstant.GetComponent<RankingItem>();
                rankingList.Add(rankingInfo);
            }
        }
        int rankCount = resp.rank.Count();
        // Rows past the response count are hidden: with 5 entries and 20 pooled rows, rows 0 to 4
        // are filled and rows 5 to 19 hidden.
        for (int i = 0; i < rankingList.Count; i++)
        {
            rankingList[i].gameObject.SetActive(i < rankCount);
            if (i < rankCount)
                rankingList[i].SetInfo(resp.rank[i]);
        }
    }


    public void UpDateTime()
    {
        // The value is shown before it is decremented. Starting from 3, the ticks show 3, 2 and 1,
        // and the tick that shows 1 brings it to 0 and ends the countdown.
        TimeLabel.text = "还剩" + timeSpan + "s离开战场";

        timeSpan--;
        if (timeSpan <= 0)
        {
            // Clamped so any later display does not go negative.
            timeSpan = 0;

            ReSet();
            CancelInvoke("UpDateTime");

            ManagerTemplate<UIManager>.instance.CloseUIPanel(this);

            ProtocolManager.instance.SendMessage(CommandCode.QUIT_BOSS_MAP_REQ, null);
            _beenSendQuite = true;
        }
    }

    protected override void _OnDisable()
    {
        // Skipped when the countdown has already sent the quit request.
        if (_beenSendQuite) return;

        ProtocolManager.instance.SendMessage(CommandCode.QUIT_BOSS_MAP_REQ, null);
    }

    public static void ReOpenRankingPanel()
    {
        // Both settlement responses must exist in DungeonsManager; otherwise nothing opens.
        if (ManagerTemplate<DungeonsManager>.instance.PKSettleAccountsMyRewardResp == null || ManagerTemplate<DungeonsManager>.instance.PKSettleAccountsResp == null)
            return;

        nPkSceneRewardResp = ManagerTemplate<DungeonsManager>.instance.PKSettleAccountsResp;
        nPkSceneMyRewardResp = ManagerTemplate<DungeonsManager>.instance.PKSettleAccountsMyRewardResp;

        // An already open panel is left as it is, without reapplying the data.
        if (ManagerTemplate<UIManager>.instance.getPanel(ResConfig.PK_RANKING_PANEL) != null)
            return;

        ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.PK_RANKING_PANEL);

        Panel panel = ManagerTemplate<UIManager>.instance.getPanel(ResConfig.PK_RANKING_PANEL);
        if (panel != null)
        {
            PkRankingPanel rankingPanel = (PkRankingPanel)panel;
          rankingPanel.SetData(nPkSceneRewardResp);
          rankingPanel.SetMyRankData(nPkSceneMyRewardResp);
        }
        else
        {
            // If the panel could not be obtained, the cached data is dropped so the next reopen
            // returns early.
            ReSet();
            JZLog.LogError("Open PkRanking Error!!!");
        }

    }

    public static void ReSet()
    {
        // Clears both the static copies and the manager's copies.
        nPkSceneRewardResp = null;
        nPkSceneMyRewardResp = null;
        ManagerTemplate<DungeonsManager>.instance.PKSettleAccountsResp = null;
        ManagerTemplate<DungeonsManager>.instance.PKSettleAccountsMyRewardResp = null;
    }
}
