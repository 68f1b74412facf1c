/*
 * The cross-server battle panel shows rules, points, open times and a right-hand area driven by
 * server responses cached in CrossServiceBattleManager. _OnEnable takes the first config entry and
 * calls SetInfo. SetInfo picks a CrossBattleState from the battle cooldown and the registration
 * response, starts a one-second countdown coroutine when needed, and SetPageRight toggles the
 * widgets for that state. When a countdown ends, it calls SetInfo(true), which forces the idle
 * view. Buttons open the rank board or shop, show the battlefield chooser, or send the
 * enter-battle notification.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PureMVC.Patterns;

public class CrossServiceBattleView : Panel {
    
    public UIScrollView nRuleScrollView;
    public UISprite nStartSpGray;
    public UILabel buttonStartLabel;
    public List<UIButton> nGotoBtList = new List<UIButton>();

    public UIButton nStartLineBt;
    public UIButton nEnterBattleBt;

    public UILabel nOpenTimeLabel;
    public UILabel nRuleLable;
    public UILabel nScoreLable;
    public UILabel nHonourLable;
    public UILabel nWaitLable;
    
    public GameObject nStartLineObj;
    public GameObject nChooseBattleFieldObj;
    public GameObject nStartLineInfoObj;


    private CrossServiceBattleConfig _cfg;
    private CrossFightRegisterResp register_resp;
    private CorssFightRegisterCdResp battle_cd_resp;

    /// <summary>
    /// True until the shop button is clicked on this instance; while it stays true, the shop hint
    /// can light up.
    /// </summary>
    private bool isFirst = true;

    protected override void _OnEnable()
    {
        // Assumes the config table is loaded and has at least one entry; only the first entry is
        // used.
        _cfg = ManagerTemplate<CrossServiceBattleManager>.instance.nCSBattleCfg.data[0];
        if (_cfg != null)
        {
            SetInfo();
        }

        nRuleScrollView.ResetPosition();
        // The hint on the second goto button is lit only while MallManager reports shop 9 and the
        // shop has not been visited from here.
        if (ManagerTemplate<MallManager>.instance.UpdateShineFor_SomeShop(9) && isFirst)
        {
            nGotoBtList[1].hint.status = 1;
        }
           else
        {
            nGotoBtList[1].hint.status = 0;
        }
       

    }
    protected override void _Start()
    {
        // Every goto button shares one handler, which tells the buttons apart by their index in
        // nGotoBtList.
        nGotoBtList.ForEach(l => { UIEventListener.Get(l).onClick = ClickGotoRankShop; });
        UIEventListener.Get(nStartLineBt).onClick = ClickStartLine;
        UIEventListener.Get(nEnterBattleBt).onClick = ClickEnterBattle;

    }

    void ClickGotoRankShop(GameObject go)
    {
        var index = nGotoBtList.FindIndex(e => e.gameObject == go);
        CloseParam bInfo = new CloseParam();
        // bInfo carries this panel's prefab path to the panel that is opened.
        bInfo.name = "UI/Prefab/DailyActivity/CrossServiceBattle";

    
        switch (index)
        {
            case 0:
                // Index 0 opens the billboard only if UI 26 is unlocked. Index 1 opens the shop
                // and clears isFirst, so the next enable hides the hint.
                if (ManagerTemplate<PlayerManager>.instance.isOpenUI(26))
                {
                     ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Billboard/BillboardPanel", true, "28", 0, bInfo, 100);
                }
                else
                {
                    TipsManager.ShowTip("此功能暂未开启.");
                }
                break;

            case 1:
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Npc/ShopComPanel", true, "6", 0, bInfo, 100);
                isFirst = false;
                break;
            default:
                break;
        }

    }


    public void ClickStartLine(GameObject go)
    {
        // Nothing happens while the battle is closed; party members who are not the leader are
        // refused, while solo players and leaders get the chooser.
        if (ManagerTemplate<CrossServiceBattleManager>.instance.nBattleStateResp.is_open == 1)
        {
            if (ManagerTemplate<PartyManager>.instance.IsInParty() && ManagerTemplate<PartyManager>.instance.IsMeLeader() == false)
            {
                TipsManager.ShowTip("只有队长才可以申请组队跨服战.");
                return;
            }

            nChooseBattleFieldObj.SetActive(true);
        }
    }

    private void ClickEnterBattle(GameObject go)
    {
        // State 2 is the state in which SetInfo shows the enter button, so clicks in any other
        // state are ignored.
        if (register_resp != null && register_resp.state == 2)
        {
            Facade.Instance.SendNotification(CrossServiceBatlleCommand.NAME, null, "ENTER_BATTLE_REQ");
        }
    }

    private IEnumerator TimeDely(long _time)
    {
        // The post-decrement means the first value shown is one less than the argument: with 125,
        // the label reads 124/60 = 2 minutes. Below 60 it shows seconds, and from 3600 upward it
        // shows a fixed one hour.
        long time = _time;
        while (time-- > 0)
        {

            if (time < 60)
            {
                nWaitLable.text = "[ff0000]你逃离了战场，需要" + time.ToString() + "秒后方可进入[-]";
            }
            else if (time < 60 * 60)
            {
                nWaitLable.text = "[ff0000]你逃离了战场，需要" + (time / 60).ToString() + "分钟后方可进入[-]";
            }
            else
            {
                nWaitLable.text = "[ff0000]你逃离了战场，需要1小时后方可进入[-]";
            }

            yield return new WaitForSeconds(1f);

        }
        // When the cooldown runs out, the panel is rebuilt into its idle state.
        SetInfo(true);
    }

    private IEnumerator TimeDelyEnter(long _times)
    {
        long time = _times;

        // The same post-decrement countdown as TimeDely, but shown on the enter button label.
        while (time-- > 0)
        {
            nEnterBattleBt.SetButtonLabel("进入战场[00ff00](" + (int)time + "秒)[-]", true);
            yield return new WaitForSeconds(1f);

        }
        SetInfo(true);

    }

    private void SetInfo(bool isFakeStart = false)
    {

        // Stops any running countdown so a refresh never leaves two coroutines writing the same
        // label.
        StopAllCoroutines();

        nRuleLable.text = string.Empty;
        for (int i = 0; i < _cfg.rules.Count; i++)
        {
            nRuleLable.text += _cfg.rules[i] + "\n";
        }

        nScoreLable.text = "[00ff00]" + PlayerManager.me.cross_fight_point + "[-]";

        register_resp = ManagerTemplate<CrossServiceBattleManager>.instance.nBattleRegisterResp;
        battle_cd_resp = ManagerTemplate<CrossServiceBattleManager>.instance.nBattleCdResp;
        if (battle_cd_resp != null)
        {
            // The battle cooldown takes precedence: while seconds remain, the panel shows ColdTime
            // and the registration state is ignored.
            long nTime = battle_cd_resp.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();

            if (nTime > 0)
            {
                StartCoroutine(TimeDely(nTime));
                SetPageRight(CrossBattleState.ColdTime);
                return;
            }
        }


        if (register_resp != null)
        {
            // isFakeStart, passed when a countdown ends, forces the idle view regardless of the
            // cached state; a null response changes nothing on the right side.
            if (register_resp.state == 0 || isFakeStart)
            {

                nOpenTimeLabel.text = OpenTime();

                // The start button is enabled, and its gray overlay hidden, only when the server
                // reports the battle as open.
                nStartLineBt.isEnabled = (ManagerTemplate<CrossServiceBattleManager>.instance.nBattleStateResp.is_open == 1) ? true : false;
                nStartSpGray.gameObject.SetActive((ManagerTemplate<CrossServiceBattleManager>.instance.nBattleStateResp.is_open == 1) ? false : true);

                //改变右边界面

                SetPageRight(CrossBattleState.None);

            }
            else if (register_resp.state == 1)
            {
                nWaitLable.text = ManagerTemplate<CrossServiceBattleManager>.instance.WaitTimeForBattle(register_resp);

                SetPageRight(CrossBattleState.Waiting);

            }
            else if (register_resp.state == 2)
            {
                // In state 2 the enter window runs until register_resp.time. If it has already
                // passed, SetInfo(true) falls back to the idle view.
                long nTime = register_resp.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();

                if (nTime > 0)
                {
                    StartCoroutine(TimeDelyEnter(nTime));

                    SetPageRight(CrossBattleState.CanEnter);
                }
                else
                {
                    SetInfo(true);
                }

            }
            else if (register_resp.state == 3)
            {

                // State 3 means the player has already entered, so only the message is shown.
                nWaitLable.text = "[00ff00]已经进入战场[-]";

                SetPageRight(CrossBattleState.HasEntered);
            }

        }

    }

    /// <summary>
    /// Builds the open-time text from the current server time as minutes since midnight; only the
    /// branch where date[0] is 0 produces text.
    /// </summary>
    private string OpenTime()
    {
        string nTimeStr = string.Empty;
        if (_cfg != null)
        {
            long serverTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            System.DateTime time = TimeManager.GetTime(serverTime.ToString());

            int year = time.Year;
            int month = time.Month;
            int day = time.Day;
            
            int hour = time.TimeOfDay.Hours;
            int mins = time.TimeOfDay.Minutes;
            int seconds = time.TimeOfDay.Seconds;

            int nCurTime = hour * 60 + mins;

            if (_cfg.date[0] != 0)
            {
                int nCW = ManagerTemplate<TimeManager>.instance.CaculateWeekday(year, month, day);  //计算今天是一周的哪一天
            }
            else
            {
                int nLatestIndex = 0;
                for (int i = _cfg.time.Count - 1; i >= 0; i--)
                {
                    // Config times are HHMM integers, so 1930 becomes 19*60 + 30 = 1170 minutes.
                    int nBeginTime = _cfg.time[i].openTime / 100 * 60 + _cfg.time[i].openTime % 100;
                    int nEndTime = _cfg.time[i].endTime / 100 * 60 + _cfg.time[i].endTime % 100;
                    // A slot containing the current minute is returned at once with the "open"
                    // prefix.
                    if (nBeginTime <= nCurTime && nEndTime > nCurTime)
                    {
                        nTimeStr = ControlTime(_cfg.time[i].openTime, _cfg.time[i].endTime,true);

                        return nTimeStr;
                    }
                    else
                    {
                        if (nCurTime < nBeginTime)
                        {
                            nLatestIndex = i;
                        }
                    }
                }
                // The backward scan leaves nLatestIndex at the lowest-indexed slot that starts
                // later today, or at 0 if none does, so after the last slot the first slot is
                // shown.
                nTimeStr = ControlTime(_cfg.time[nLatestIndex].openTime, _cfg.time[nLatestIndex].endTime,false);
                return nTimeStr;

            }
        }
        return nTimeStr;
    }

    private string ControlTime(int open_time,int end_time,bool isopen)
	{
        string nTimeStr = string.Empty;
        string gotten_name = "开放时间:";
        if (isopen)
        {
            gotten_name = "战场已开启:";
        }
        string beginTime;
        string endTime;
        string beginMin;
        string endMin;
       

        // The HHMM values are split by dividing by 100 and taking the remainder: 2130 gives hour
        // 21 and minute 30.
        int nBegintHour = open_time / 100;
		beginTime = nBegintHour.ToString();


		int nBeginMin = open_time % 100;
		beginMin = nBeginMin.ToString();

		int nEndtHour = end_time / 100;
		endTime = nEndtHour.ToString();

		endMin = (end_time % 100).ToString();

		// Only a zero part is padded to "00", so 2000 reads "20:00".
		if(beginTime == "0")
		{
			beginTime = "00";
		}
		if(beginMin == "0")
		{
			beginMin = "00";
		}
		if(endTime == "0")
		{
			endTime = "00";
		}
		if(endMin == "0")
		{
			endMin = "00";
		}

        // The trailing [-] closes an NGUI colour tag in the label text.
        nTimeStr = gotten_name + beginTime + ":" + beginMin + "~" + endTime + ":" + endMin + "[-]";

        return nTimeStr;
	}


    //--------右边栏 UI-----
    public void SetPageRight(CrossBattleState state)
    {
        // Every state hides the chooser and the start info. The wait label shows for Waiting,
        // HasEntered and ColdTime, the enter button only for CanEnter, and the start label turns
        // white only for None.
        switch (state)
        {
            case CrossBattleState.None:
                nChooseBattleFieldObj.SetActive(false);
                nStartLineInfoObj.SetActive(false);

                nWaitLable.gameObject.SetActive(false);
                nEnterBattleBt.gameObject.SetActive(false);
                buttonStartLabel.color = Color.white;
                break;
            case CrossBattleState.Waiting:
                nChooseBattleFieldObj.SetActive(false);
                nStartLineInfoObj.SetActive(false);
                nWaitLable.gameObject.SetActive(true);
                nEnterBattleBt.gameObject.SetActive(false);
                buttonStartLabel.color = Color.gray;
                break;
            case CrossBattleState.CanEnter:
                nChooseBattleFieldObj.SetActive(false);
                nStartLineInfoObj.SetActive(false);
                nWaitLable.gameObject.SetActive(false);
                nEnterBattleBt.gameObject.SetActive(true);
                buttonStartLabel.color = Color.gray;
                break;
            case CrossBattleState.HasEntered:
            case CrossBattleState.ColdTime:
                nChooseBattleFieldObj.SetActive(false);
                nStartLineInfoObj.SetActive(false);
                nWaitLable.gameObject.SetActive(true);
                nEnterBattleBt.gameObject.SetActive(false);
                buttonStartLabel.color = Color.gray;
                break;

        }
    }
}
