/*
 * Builds a tabbed panel with one tab per feedback activity. For each prefab path, Start clones a
 * tab button and a view holder, points the holder's ClonePrefab at that path, and adds the holder
 * to the button's UIToggledObjects so the button toggles it. HideAct reads each activity's
 * response from its manager and hides the tab and view of any activity not in state 2 or 3,
 * recording the first tab it leaves visible. Start runs the hide pass once, and OnEnable repeats
 * it on every later enable. Red-point daily state is cleared for that first visible tab on destroy
 * and on every tab click.
 */
using NetProtocol;
using System.Collections.Generic;
using UnityEngine;
public class FeedActComPanel : UIViewBase
{
	public GameObject btnTmplet;
	public UIGrid btnGrid;
	public GameObject viewCon;
	public GameObject cloneTmplet;
    private WingActInfoResp Resp1;
    private MountActivityInfoResp Resp2;
    private GemstoneActivityInfoResp Resp3;
    private KillBossActivityInfoResp Resp4;
    private KillSpecialBossActivityInfoResp Resp5;
	/// <summary>
	/// Index i here must match btnViewPathList[i], the red-point key in _bindRedPointView and the
	/// check order in HideAct, so reordering one list means reordering all of them.
	/// </summary>
	string[] btnNameList = new string[]{
		"翅膀升星",
		"坐骑升级",
		"宝石升级",
		"BOSS击杀",
		"特定BOSS击杀",
	};
	/// <summary>
	/// Its Length drives the loop in Start, so btnNameList needs at least as many entries or the
	/// label lookup throws.
	/// </summary>
	string[] btnViewPathList = new string[]{
		"UI/Prefab/Activity/WingAct/WingActView",
		"UI/Prefab/Activity/MountAct/MountActView",
		"UI/Prefab/Activity/StoneAct/StoneActView",
        "UI/Prefab/Activity/BossAct/BossActView",
        "UI/Prefab/Activity/BossAct/BloodBossActView",

	};

	/// <summary>
	/// Both lists are filled in step, so entry i of each belongs to the same activity.
	/// </summary>
	List<UIButton> btnList = new List<UIButton>();
	List<GameObject> viewList = new List<GameObject>();
	
	// Use this for initialization
	void Start () {

		for(int i = 0 ; i < btnViewPathList.Length; i ++)
		{
			GameObject newCateType = NGUITools.AddChild(btnGrid.gameObject,btnTmplet);
			newCateType.GetComponent<UIButton>().SetButtonLabel(btnNameList[i],true);
			btnList.Add(newCateType.GetComponent<UIButton>());
			
			GameObject newView = NGUITools.AddChild(viewCon,cloneTmplet);
			newView.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[i];
			// Showing and hiding views is left to UIToggledObjects on the button; _OnClickBtn only
			// updates red-point state.
			newCateType.GetComponent<UIToggledObjects>().activate.Add(newView);
			
			viewList.Add(newView);
		}
		
		for (int i = 0; i < btnList.Count; i ++) {
			Pool.GetComponent<UIEventListener>(btnList[i].gameObject).onClick = _OnClickBtn;			
		}
		
		// The templates were active while they were cloned, so the clones keep their active state,
		// and only the templates themselves are switched off here.
		btnTmplet.SetActive(false);
		cloneTmplet.SetActive(false);
        // HideAct indexes btnList and viewList, so it must run after the loop has filled them; the
        // grid is repositioned afterwards so it lays out again once some buttons are hidden.
        HideAct();
		btnGrid.Reposition();
        UpdateShine();

        _bindRedPointView();
    }

    //绑定红点
    void _bindRedPointView()
    {
        // Keys are bound to fixed tab indices 0–4, which assumes Start built all five buttons.
        ManagerTemplate<RedPointManager>.instance.bindView("FEED_BACK_WING_ACT", btnList[0].hint);
        ManagerTemplate<RedPointManager>.instance.bindView("FEED_BACK_MOUNT_ACT", btnList[1].hint);
        ManagerTemplate<RedPointManager>.instance.bindView("FEED_BACK_STONE_ACT", btnList[2].hint);
        ManagerTemplate<RedPointManager>.instance.bindView("FEED_BACK_BOSS_ACT", btnList[3].hint);
        ManagerTemplate<RedPointManager>.instance.bindView("FEED_BACK_SPECIAL_BOSS_ACT", btnList[4].hint);
    }

    /// <summary>
    /// Unity calls OnEnable before Start, while btnList is still empty, so the first call returns
    /// early and leaves the hide pass to Start.
    /// </summary>
    private bool isFirst = true;
    void OnEnable()
    {
        if (isFirst)
        {
            isFirst = false;
            return;
        }
        HideAct();
	    btnGrid.Reposition();
        UpdateShine();
    }

    public void UpdateShine()
    {
    }

    /// <summary>
    /// Starts at -1, and each later visible tab writes it only while it is still -1, so it holds
    /// the lowest tab index HideAct has shown since the panel was created. Example: tab 0 hidden,
    /// tabs 1 and 3 shown gives 1.
    /// </summary>
    private int _initOpenIndex = -1;
    private void HideAct()
    {
        bool boo1 = false;
        Resp1 = ManagerTemplate<MountManager>.instance.nWingActResp;
        if (Resp1 != null)
        {
            // Any entry in state 2 or 3 is enough to show the tab, and the loop stops at the first
            // one; a null response leaves the flag false and hides the tab.
            foreach(NetProtocol.MountActivityInfo info in Resp1.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    boo1 = true;
                    break;
                }
            }
        }

        bool boo2 = false;
        Resp2 = ManagerTemplate<MountManager>.instance.nMountActResp;
        if (Resp2 != null)
        {
            foreach (NetProtocol.MountActivityInfo info in Resp2.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    boo2 = true;
                    break;
                }
            }
        }

        bool boo3 = false;
        Resp3 = ManagerTemplate<MountManager>.instance.nStoneActResp;
        if (Resp3 != null)
        {
            foreach (NetProtocol.MountActivityInfo info in Resp3.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    boo3 = true;
                    break;
                }
            }
        }
        
        bool boo4 = false;
        Resp4 = ManagerTemplate<NewActivityManager>.instance.mKillBossInfoResp;
        if (Resp4 != null)
        {
            foreach (NetProtocol.MountActivityInfo info in Resp4.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    boo4 = true;
                    break;
                }
            }
        }

        bool boo5 = false;
        Resp5 = ManagerTemplate<ActivityManager>.instance.nKillSpecialBossInfoResp;
        if (Resp5 != null)
        {
            // This response carries a single status instead of a list, tested against the same two
            // values.
            if (Resp5.status == 2 || Resp5.status == 3)
            {
                boo5 = true;
            }
        }
        
        // Each Count check keeps indexing from throwing if fewer tabs were built. Hiding a tab
        // also deactivates its view, so no view stays visible under a hidden button.
        if (btnList.Count > 0)
        {
            if (!boo1)
            {
                btnList[0].gameObject.SetActive(false);
                viewList[0].SetActive(false);
            }
            else
            {
                btnList[0].gameObject.SetActive(true);
                _initOpenIndex = 0;
            }
        }
        if (btnList.Count > 1)
        {
            if (!boo2)
            {
                btnList[1].gameObject.SetActive(false);
                viewList[1].SetActive(false);
            }
            else
            {
                btnList[1].gameObject.SetActive(true);
                _initOpenIndex = _initOpenIndex != -1 ? _initOpenIndex : 1;
            }
        }
        if (btnList.Count > 2)
        {
            if (!boo3)
            {
                btnList[2].gameObject.SetActive(false);
                viewList[2].SetActive(false);
            }
            else
            {
                btnList[2].gameObject.SetActive(true);
                _initOpenIndex = _initOpenIndex != -1 ? _initOpenIndex : 2;
            }
        }
        if (btnList.Count > 3)
        {
            if (!boo4)
            {
                btnList[3].gameObject.SetActive(false);
                viewList[3].SetActive(false);
            }
            else
            {
                btnList[3].gameObject.SetActive(true);
                _initOpenIndex = _initOpenIndex != -1 ? _initOpenIndex : 3;
            }
        }
        if (btnList.Count > 4)
        {
            if (!boo5)
            {
                btnList[4].gameObject.SetActive(false);
                viewList[4].SetActive(false);
            }
            else
            {
                btnList[4].gameObject.SetActive(true);
                _initOpenIndex = _initOpenIndex != -1 ? _initOpenIndex : 4;
            }
        }
    }

    void OnDestroy()
    {
        // Whatever tab was first visible counts as viewed when the panel goes away.
        _OnClickDailyRedPoint(_initOpenIndex);
    }

    //当日红点
    private void _OnClickDailyRedPoint(int index)
    {
        // An index of -1 (no visible tab, or a click from an unknown object) and a button without
        // a hint are ignored.
        if (index >= 0 && index < btnList.Count && null != btnList[index].hint)
        {
            ManagerTemplate<RedPointManager>.instance.OnClickDailyRedPoint(btnList[index].hint.id);
            ManagerTemplate<RedPointManager>.instance.DisableOnceState(btnList[index].hint.id);
        }
    }

	void _OnClickBtn(GameObject go){

        // FindIndex returns -1 when go is none of the tab buttons.
        int index = btnList.FindIndex((it) => { return it.gameObject == go; });

        // Both the first visible tab and the clicked tab are cleared, so the tab shown on opening
        // counts as viewed even if the player switches straight away.
        _OnClickDailyRedPoint(_initOpenIndex);
        _OnClickDailyRedPoint(index);

        FeedBackActivityLogic.IsHaveFeekBackAct();
	}
}
