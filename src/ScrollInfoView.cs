/*
 * Drives a side info panel whose layout depends on a scene mode and whose text is built from
 * indexed lines. SetModule picks which module objects are visible and which label, background
 * sprite and roll button the other methods act on; with mode None, SetTextDec and SetActionEvent
 * return early. The Update* methods read dungeon state from DungeonsManager, skip work when the
 * value is unchanged since their last call, format one colored line and store it at a
 * caller-chosen index through SetDecExtern. ShowAllDec then joins the stored lines and sizes the
 * background to the label. The roll button and two buff-panel events toggle a slide-out tween.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using PrireLin.Managers;
using Config;

public class ScrollInfoView : UIViewBase
{
	public enum SceneMode
    {
        None,
        Mission,//副本
        Town,//城镇
        TownActivity,
		TownRanking,
	}

    public GameObject mMissionModule;
    public UILabel mLabelTitle;
    public UILabel mLabelMissionDec;
    public UISprite mMissionBG;
    public UIButton mMissionRoll;

	public GameObject mTownModule;
	public UIButton mTownRoll;
	public UILabel mLabelTownDec;
	public UISprite mTownBG;

	public UILabel mPkLabelTitle;
	public UILabel mPkLabelMissionDec;
	public UISprite mPkBG;
    /// <summary>
    /// 进入副本，活动界面后，滚动显示
    /// </summary>
	public UIPlayTween mTweener;
    public TiShiView mTishiView;
    public UILabel DungeonOrActivityLabel;
    public UILabel ChooseDungeonOrActivityLabel;

    public UILabel TeamLabel;
    public UILabel ChooseTeamLabel;

    /// <summary>
    /// mLabelDec, mSpriteBG and mRoll are aliases set by SetModule, pointing at the widgets of the
    /// module for the current mode.
    /// </summary>
    private UILabel mLabelDec;
    private UISprite mSpriteBG;
    private UrlLabEvent mUrlEvent;
    private UIButton mRoll;
    /// <summary>
    ///世界boos当前排行榜信息
    /// </summary>
    public WorldBossRank nWorldBossRank;
    public WorldBossRank nkillRank;
    /// <summary>
    /// 队伍界面
    /// </summary>
    public GameObject nTeamGroup;

    public CampWarInfoViewCopy CampWarView;
    public GameObject mPkModule;
    /// <summary>
    /// true-已隐藏，false-展开
    /// </summary>
    private bool IsHide;
    /// <summary>
    /// Extra pixels added to the background height by SetTextDec.
    /// </summary>
    private int mBgOffsetY = 0;
    private SceneMode mMode = SceneMode.None;
    private List<string> mListString = new List<string>();

    //玩家等级不满足额外显示的颜色
    private string mLimitColor = ColorConst.colorString02;
    //玩家等级满足时的额外显示颜色
    private string mEnoughColor = ColorConst.colorString06;

    //时间控制类
    private int mTimeLimitSecond = 59;
    /// <summary>
    /// Starts at int.MaxValue, so the first UpdateTime call formats a line unless the time is
    /// exactly int.MaxValue.
    /// </summary>
    private int mTimeValue = int.MaxValue;

    //数量控制类
    private int mMaxMonsterNum = -1;
    /// <summary>
    /// -1 means nothing shown yet; Reset restores these so the next Update* call rebuilds its line
    /// even if the value is the same.
    /// </summary>
    private int mCurMonsterNum = -1;
    private int mCurBossNum = -1;
    private int mMaxWaveNum = -1;
    private int mCurWaveNum = -1;

    private string mTimeTitle = "剩余时间 : ";
    private string mMonsterTitle = "剩余怪物 : ";
    private string mBossTitle = "剩余BOSS : ";
    private string mWaveTitle = "当前波次 : ";
	private string _activityTitle = "活动名称 : ";

    /// <summary>
    /// Reset leaves mTimeValue alone, so an unchanged remaining time is still skipped after a
    /// Reset.
    /// </summary>
    public void Reset()
    {
        mMaxMonsterNum = -1;
        mCurMonsterNum = -1;
        mCurBossNum = -1;
        mMaxWaveNum = -1;
        mCurWaveNum = -1;
        if (mListString != null)
        {
            mListString.Clear();
        }
    }

    public void SetModule(SceneMode mode)
    {
        // Hides the label and background chosen for the previous mode before new ones are picked;
        // the tab labels are reset to their defaults and then overridden per mode.
        SetBgAndLabelActive(false);
        DungeonOrActivityLabel.text = "活动";
        ChooseDungeonOrActivityLabel.text = "活动";
        TeamLabel.text = "组队";
        ChooseTeamLabel.text = "组队";
        // None matches no case: modules stay as they were, mMode becomes None, and later text
        // calls return early.
        switch (mode)
        {
            case SceneMode.Town:
                mMissionModule.gameObject.SetActive(false);
				mPkModule.gameObject.SetActive(false);
				mTownModule.gameObject.SetActive(true);
                mLabelDec = mLabelTownDec;
                mSpriteBG = mTownBG;
                mRoll = mTownRoll;
                DungeonOrActivityLabel.text = "副本";
                ChooseDungeonOrActivityLabel.text = "副本";
                gameObject.SetActive(true);
                break;

            case SceneMode.Mission:
                mMissionModule.gameObject.SetActive(true);
				mPkModule.gameObject.SetActive(false);
				mTownModule.gameObject.SetActive(false);
                mLabelDec = mLabelMissionDec;
                mSpriteBG = mMissionBG;
                mRoll = mMissionRoll;
                gameObject.SetActive(true);
                break;
            case SceneMode.TownActivity:
                mMissionModule.gameObject.SetActive(false);
				mPkModule.gameObject.SetActive(false);
				mTownModule.gameObject.SetActive(true);
                mLabelDec = mLabelTownDec;
                mSpriteBG = mTownBG;
                mRoll = mTownRoll;
                gameObject.SetActive(true);
                break;
			case SceneMode.TownRanking:
                mMissionModule.gameObject.SetActive(false);
				// TownRanking shows both the PK and town modules but hides the town background,
				// using the PK label and sprite for the text.
				mPkModule.gameObject.SetActive(true);
				mTownModule.gameObject.SetActive(true);
				mLabelDec = mPkLabelMissionDec;
				mSpriteBG = mPkBG;
				mTownBG.gameObject.SetActive(false);
				mRoll = mTownRoll;
				TeamLabel.text = "排行";
				ChooseTeamLabel.text = "排行";
                gameObject.SetActive(true);
                break;
        }
        mMode = mode;
    }

    public void SetBgAndLabelActive(bool active)
    {
        if(mLabelDec != null)
        {
            mLabelDec.gameObject.SetActive(active);
            // The label's parent object is toggled along with the label.
            mLabelDec.transform.parent.gameObject.SetActive(active);
        }
        
        if (mSpriteBG != null)
        {
            mSpriteBG.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// 设置链接点击函数
    /// </summary>
    /// <param name="eve"></param>
    public void SetActionEvent(Action<string> eve)
    {
        if (mLabelDec == null || mMode == SceneMode.None)
        {
            return;
        }
        // The cached UrlLabEvent is fetched again only when the active label has changed, e.g.
        // after SetModule switched from Mission to Town.
        if (mUrlEvent == null || mUrlEvent.gameObject != mLabelDec.gameObject)
        {
            mUrlEvent = mLabelDec.GetComponent<UrlLabEvent>();
        }
        mUrlEvent.SetEvent(eve);
    }

    public void SetTitle(string tit)
    {
        // Town and TownActivity have no title label, so the title is dropped in those modes.
        if (mMode == SceneMode.Town)
        {
        }
        else if (mMode == SceneMode.Mission)
        {
            mLabelTitle.text = tit;
        }
        else if (mMode == SceneMode.TownRanking)
        {
            mPkLabelTitle.text = tit;
        }
    }

    public void SetBgOffsetY(int value)
    {
        mBgOffsetY = value;
    }
    /// <summary>
    /// 设置文本显示
    /// </summary>
    /// <param name="dec"></param>
    public void SetTextDec(string dec)
    {
        if (mMode == SceneMode.None)
        {
            return;
        }
        // Trailing newlines are stripped, including the one ShowAllDec appends after the last
        // line.
        while (dec.EndsWith("\n"))
        {
            dec = dec.Substring(0, dec.Length - 1);
        }

        mLabelDec.text = dec;
        // Background height is label height + 42 + mBgOffsetY in Mission and TownRanking, and + 12
        // in the town modes; a 60-pixel label with offset 0 gives 102 or 72.
        if (mMode == SceneMode.Mission || mMode == SceneMode.TownRanking)
	    {
            mSpriteBG.height = mLabelDec.height + 42 + mBgOffsetY;
	    }
        else if (mMode == SceneMode.Town || mMode == SceneMode.TownActivity)
	    {
            mSpriteBG.height = mLabelDec.height + 12 + mBgOffsetY;
	    }
    }

    /// <summary>
    /// Start runs once, after the object is first enabled, so InitPosition uses the mode SetModule
    /// had set by then; a later mode change does not move the tween endpoints.
    /// </summary>
    void Start()
    {
        Pool.GetComponent<UIEventListener>(mMissionRoll.gameObject).onClick = OnClickRoll;
        Pool.GetComponent<UIEventListener>(mTownRoll.gameObject).onClick = OnClickRoll;
        InitPosition();
    }

    public UISprite GetSpriteBG()
    {
        return mSpriteBG;
    }

    /// <summary>
    /// The panel and its tip dialog start hidden until SetModule or SetPanelContent activates them.
    /// </summary>
    void Awake()
    {
        gameObject.SetActive(false);
        mTishiView.gameObject.SetActive(false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Both buff events share one handler that toggles the panel; the listeners exist only
        // while the object is enabled.
        EventManager.instance.AddEventListener(EventManager.instance, "SHOW_BY_BUFFCLICK", new EventListener(ShowOrHideByBuffPanel));
        EventManager.instance.AddEventListener(EventManager.instance, "HIDE_BY_BUFFCLICK", new EventListener(ShowOrHideByBuffPanel));
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "SHOW_BY_BUFFCLICK", new EventListener(ShowOrHideByBuffPanel));
        EventManager.instance.RemoveEventListener(EventManager.instance, "HIDE_BY_BUFFCLICK", new EventListener(ShowOrHideByBuffPanel));
    }

    /// <summary>
    /// 初始化副本界面活动列表的位置
    /// </summary>
    void InitPosition()
    {
        // The tween slides the active module 264 units left of its current local position; the
        // module needs a TweenPosition component.
        float pos = 264;
		TweenPosition TewPos = null;
        Vector3 OldPosition = Vector3.zero;
        Vector3 NewPosition = Vector3.zero;
		if (mMode == SceneMode.Mission)
        {
            Vector3 p = mMissionModule.gameObject.transform.localPosition;
			OldPosition = new Vector3(p.x, mMissionModule.gameObject.transform.localPosition.y, mMissionModule.gameObject.transform.localPosition.z);
            NewPosition = OldPosition  - new Vector3(pos, 0, 0);
            TewPos = mMissionModule.GetComponent<TweenPosition>();
        }
        else
        {
            Vector3 p = mTownModule.gameObject.transform.localPosition;
            OldPosition = new Vector3(p.x, mTownModule.gameObject.transform.localPosition.y, mTownModule.gameObject.transform.localPosition.z);
			NewPosition = OldPosition - new Vector3(pos, 0, 0);
            TewPos = mTownModule.GetComponent<TweenPosition>();
        }
        TewPos.from = OldPosition;
        TewPos.to = NewPosition;      
    }

    void ShowOrHideByBuffPanel(params object[] args)
    {
        OnClickRoll(gameObject);
    }

    void OnClickOK(GameObject go)
    {
        mTishiView.gameObject.SetActive(false);
    }

    void OnClickNoTeam(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel");
    }

    void OnClickRoll(GameObject go)
    {
        // IsHide starts false, so the first click or buff event hides the panel; the roll button's
        // target is turned 180 degrees on Y while hidden and back to 0 when shown.
        if (!IsHide)
        {
            IsHide = true;
            mTweener.Play(true);
            mRoll.tweenTarget.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            IsHide = false;
            GetComponent<UIPlayTween>().Play(false);
            mRoll.tweenTarget.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    public void SetPanelContent(String content)
    {
        // Both buttons of the tip dialog just close it.
        mTishiView.setEvent(OnClickOK, OnClickOK);
        mTishiView.setBtName("确  定", 0, 0, 1);
        mTishiView.setDec(content, 0, 0);
        mTishiView.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示所有数据
    /// </summary>
    public void ShowAllDec()
    {
        StringBuilder build = new StringBuilder();
        // Null or empty slots left by SetDecExtern's padding are skipped, so gaps between indexes
        // produce no blank lines.
        ListUtils.ForEach(ref mListString, (e) =>
        {
            if (string.IsNullOrEmpty(e))
                return;

            build.Append(e);
            build.Append("\n");
        });
        SetTextDec(build.ToString());
    }

    /// <summary>
    /// 设置外部信息
    /// </summary>
    /// <param name="iIndex"></param>
    /// <param name="data"></param>
    /// <param name="isShow"></param>
    public void SetDecExtern(int iIndex, string data,bool isShow = false)
    {
        // Pads with nulls up to iIndex: on an empty list, index 2 gives [null, null, data].
        while (iIndex >= mListString.Count)
        {
            mListString.Add(null);
        }
        mListString[iIndex] = data;

        // Nothing is shown unless isShow is true; the Update* methods never pass it, so callers
        // must call ShowAllDec themselves.
        if (!isShow)
            return;
        ShowAllDec();
    }

    /// <summary>
    /// 更新剩余时间
    /// </summary>
    /// <param name="iIndex"></param>
    /// <param name="timeSpan"></param>
    /// <param name="szTitle"></param>
    public void UpdateTime(int iIndex, int timeSpan = -1, string szTitle = null)
    {
        int iTimeVlaue = 0;
        // A negative timeSpan means finish time minus current server time, clamped at 0; if no
        // state response is held, the time is 0.
        if (timeSpan < 0)
        {
            if (ManagerTemplate<DungeonsManager>.instance.nStateTimeResp != null)
            {
                iTimeVlaue = Mathf.Max(0, (int)(ManagerTemplate<DungeonsManager>.instance.GetFinshiTime() - ManagerTemplate<TimeManager>.instance.CurServerTimeSec()));
            }
        }
        else
        {
            iTimeVlaue = timeSpan;
        }

        //没有发生变化，直接返回即可
        if (this.mTimeValue == iTimeVlaue)
            return;

        //保存临时数据
        this.mTimeValue = iTimeVlaue;

        //计算剩余多少时间
        int sec = iTimeVlaue % 60;
        // With sec above, 3725 seconds gives hour 1, min 2, sec 5, shown as 01:02:05; hours are
        // not capped at 24, so 100 hours show as 100.
        int min = (iTimeVlaue / 60) % 60;
        int hour = iTimeVlaue / 3600;
        string secStr = string.Empty;
        string minStr = string.Empty;
        string hourStr = string.Empty;

        if (sec < 10)
        {
            secStr = "0";
        }
        secStr += sec.ToString();

        if (min < 10)
        {
            minStr = "0";
        }
        minStr += min.ToString();

        if (hour < 10)
        {
            hourStr = "0";
        }
        hourStr += hour.ToString();

        //获取剩余时间
        string colorStr;

        // More than 59 seconds uses mEnoughColor; 59 seconds or fewer use mLimitColor.
        if (iTimeVlaue > mTimeLimitSecond)
        {
            colorStr = mEnoughColor;
        }
        else
        {
            colorStr = mLimitColor;
        }
        // The title falls back to the default time title when szTitle is null or empty; the line
        // is stored but not shown.
        string data = DungeonSceneBase.SetDefaultColor(string.IsNullOrEmpty(szTitle) ? mTimeTitle : szTitle) 
                        + colorStr + hourStr  + ":" + minStr + ":" + secStr;
        SetDecExtern(iIndex, data);
    }
    /// <summary>
    ///  此方法用以更新关卡副本中怪物数量的显示。
    /// </summary>
    /// <param name="iIindex"></param>
    /// <param name="showType">1--显示     剩余怪物:10   2---显示  剩余怪物:10/20</param>
    public void UpdateMonster(int iIindex,int showType)
    {
        // Redrawn only when either total has changed since the last call.
        if (mMaxMonsterNum == ManagerTemplate<DungeonsManager>.instance.allMaxMonNum 
            && mCurMonsterNum == ManagerTemplate<DungeonsManager>.instance.allCurMonNum)
        {
            return;
        }
        mMaxMonsterNum = ManagerTemplate<DungeonsManager>.instance.allMaxMonNum;
        mCurMonsterNum = ManagerTemplate<DungeonsManager>.instance.allCurMonNum;

        string data;
        // Shows max minus current: with max 20 and current 5, type 1 gives 15 and any other type
        // gives 15/20.
        switch (showType)
        {
			case 1:
				data = DungeonSceneBase.SetDefaultColor(mMonsterTitle) + mEnoughColor + (mMaxMonsterNum - mCurMonsterNum) + "[-]";
				break;
            default:
				data = DungeonSceneBase.SetDefaultColor(mMonsterTitle) + mEnoughColor + (mMaxMonsterNum - mCurMonsterNum) +"/" +mMaxMonsterNum + "[-]";
                break;
        }
        SetDecExtern(iIindex, data);
    }

    /// <summary>
    /// 更新剩余BOSS数量
    /// </summary>
    /// <param name="iIndex"></param>
    public void UpdateBoss(int iIndex,string szTittle = null)
    {
        int bossNum = ManagerTemplate<DungeonsManager>.instance.getBossExCount(ConfigGroup.MON_TYPE_BOSS);

        // The comparison happens before clamping, so a negative count stored as 0 is rebuilt on
        // every call.
        if (mCurBossNum == bossNum)
            return;

        mCurBossNum = Mathf.Max(0, bossNum);
        string data = DungeonSceneBase.SetDefaultColor(string.IsNullOrEmpty(szTittle) ? mBossTitle : szTittle) 
            + mEnoughColor + mCurBossNum + "[-]";
        SetDecExtern(iIndex, data);
    }

    /// <summary>
    ///  此方法用以更新关卡副本中怪物波数的显示。
    /// </summary>
    /// <param name="iIndex"></param>
    public void UpdateWave(int iIndex, DungeonScenePlane.SceneType sceneType)
    {
        // TeamBoss reads wave and wave_count from the team state response; every other scene type
        // reads cur and max from the wave info response. With no response held, nothing is
        // updated.
        switch (sceneType)
        {
            default:
				if (ManagerTemplate<DungeonsManager>.instance.nDungeonWaveInfoResp != null)
				{
					UpdateWave(iIndex, ManagerTemplate<DungeonsManager>.instance.nDungeonWaveInfoResp.cur,
						ManagerTemplate<DungeonsManager>.instance.nDungeonWaveInfoResp.max);
				}
                break;
            case DungeonScenePlane.SceneType.TeamBoss:
                if (ManagerTemplate<DungeonsManager>.instance.nDungeonTeamStateResp != null)
                {
                    UpdateWave(iIndex,ManagerTemplate<DungeonsManager>.instance.nDungeonTeamStateResp.wave, 
                        ManagerTemplate<DungeonsManager>.instance.nDungeonTeamStateResp.wave_count);
                }
                break; 
        }
       
    }

    public void UpdateWave(int iIndex, int cur, int max,string title = null)
    {
        if (mCurWaveNum == cur && mMaxWaveNum == max)
            return;

        mCurWaveNum = cur;
        mMaxWaveNum = max;
        // cur 3 and max 5 give "3/5" after the title.
        string data = DungeonSceneBase.SetDefaultColor(string.IsNullOrEmpty(title)? mWaveTitle : title)
			+ mEnoughColor + mCurWaveNum + "/" + mMaxWaveNum + "[-]";
        SetDecExtern(iIndex, data);
    }
}
