/*
 * Builds the same kind of tabbed panel for five guild activities and registers itself in
 * NewActivityManager's AllTimeActivityUIViewBaseDictionary under key 4001. SertSunny caches the
 * activity responses from NewActivityManager, hides every tab whose activity has no response or
 * has status 0 or 5, lays the grid out again and refreshes the hint dots on tabs 1 and 3. While
 * the panel is enabled it listens for TEAMWORK_ACT_RESP messages and EVENT_UPDATE_TIME_ACTIVITY,
 * and both refresh the hints. OnDisable removes the same two listeners, so each enable and disable
 * pair adds and removes them once.
 */
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;
using PrireLin.Managers;

public class GuildActComView : UIViewBase
{
	public GameObject btnTmplet;
	public UIGrid btnGrid;
	public GameObject viewCon;
	public GameObject cloneTmplet;

    /// <summary>
    /// Time activity 4 drives tab 1 and time activity 6 (_RespInfo) drives tab 0.
    /// </summary>
    private TimeActivityInfoResp nGuildBossActResp;
    private TimeActivityInfoResp _RespInfo;
    private GuildPkActivityInfoResp nGuildPkInfoResp;
    private TeamworkActResp nTeamworkActResp;
    private TimeActivityGuildPowerRankInfoResp nGuildPowerActResp;

	/// <summary>
	/// Order must match btnViewPathList and the fixed indices used in HideAct and UpdateShine,
	/// where tab 1 is the boss activity and tab 3 the teamwork activity.
	/// </summary>
	string[] btnNameList = new string[]{
		"公会竞赛",
        "BOSS来袭",
        "全民PK",
        "齐心协力",
        "公会战力",
    };
	string[] btnViewPathList = new string[]{
		"UI/Prefab/ExcitingAct/GuildAct/GuildRankActView",
        "UI/Prefab/ExcitingAct/GuildAct/GuildBossActView",
        "UI/Prefab/ExcitingAct/bangHuiAct/BangHuiActPK",
        "UI/Prefab/ExcitingAct/bangHuiAct/BangHuiActHelp",
        "UI/Prefab/ExcitingAct/GuildAct/GuildPowerActView",

    };

	List<UIButton> btnList = new List<UIButton>();
	List<GameObject> viewList = new List<GameObject>();
	
	// Use this for initialization
	void Start () 
    {
        ManagerTemplate<NewActivityManager>.instance.AllTimeActivityUIViewBaseDictionary[4001] = this;

		for(int i = 0 ; i < btnViewPathList.Length; i ++)
		{
			GameObject newCateType = NGUITools.AddChild(btnGrid.gameObject,btnTmplet);
			newCateType.GetComponent<UIButton>().SetButtonLabel(btnNameList[i],true);
			btnList.Add(newCateType.GetComponent<UIButton>());
			
			GameObject newView = NGUITools.AddChild(viewCon,cloneTmplet);
			newView.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[i];
			newCateType.GetComponent<UIToggledObjects>().activate.Add(newView);
            viewList.Add(newView);
		}
		
		btnTmplet.SetActive(false);
		cloneTmplet.SetActive(false);
   
		btnGrid.Reposition();
        SertSunny();
    }

    void OnEnable()
    {
        // Listeners are added on every enable, including the first one, which Unity runs before
        // Start; only the SertSunny refresh is skipped then, because Start does it after building
        // the tabs.
        ProtocolManager.instance.AddProtocolListent(CommandCode.TEAMWORK_ACT_RESP, OnTeamworkActInfoResp);
        EventManager.instance.AddEventListener(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_TIME_ACTIVITY", _OnTimeActivityUpdated, false, false);

        if (isFirst)
        {
            isFirst = false;
            return;
        }
        SertSunny();
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TEAMWORK_ACT_RESP, OnTeamworkActInfoResp);
        EventManager.instance.RemoveEventListener(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_TIME_ACTIVITY", _OnTimeActivityUpdated);
    }

    private bool isFirst = true;
    void SertSunny()
    {
        // HideAct works on the responses cached here; UpdateShine re-reads activity 4 itself but
        // uses the cached teamwork response.
        nGuildBossActResp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(4);
        _RespInfo = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(6);
        nGuildPkInfoResp = ManagerTemplate<NewActivityManager>.instance.nGuildPkInfoResp;
        nTeamworkActResp = ManagerTemplate<NewActivityManager>.instance.nTeamworkActResp;
        nGuildPowerActResp = ManagerTemplate<NewActivityManager>.instance.nGuildPowerActResp;

        HideAct();
        // Runs after HideAct so the grid closes the gaps left by hidden buttons.
        btnGrid.Reposition();
        UpdateShine();
    }

    void HideAct()
    {
        bool boo1 = false;
        if (_RespInfo != null)
        {
            // Only status 0 and 5 hide the tab; any other value shows it. Example: status 5 leaves
            // boo1 false, so button 0 and view 0 are deactivated.
            if (_RespInfo.time_act_info.status != 0 && _RespInfo.time_act_info.status != 5)
            {
                boo1 = true;
            }
        }

        // Hiding a button also deactivates its view so no view stays open under a hidden tab.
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
            }
        }
 

        bool boo2 = false;
        if (nGuildBossActResp != null)
        {
            if (nGuildBossActResp.time_act_info.status != 0 && nGuildBossActResp.time_act_info.status != 5)
            {
                boo2 = true;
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
            }
        }


        bool boo3 = false;
        if (nGuildPkInfoResp != null)
        {
            // The PK response keeps its status in guild_pk_activity_info instead of time_act_info.
            if (nGuildPkInfoResp.guild_pk_activity_info.status != 0 && nGuildPkInfoResp.guild_pk_activity_info.status != 5)
            {
                boo3 = true;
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
            }
        }

        bool boo4 = false;
        if (nTeamworkActResp != null)
        {
            if (nTeamworkActResp.time_act_info.status != 0 && nTeamworkActResp.time_act_info.status != 5)
            {
                boo4 = true;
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
            }
        }

        bool boo5 = false;
        if (nGuildPowerActResp != null)
        {
            if (nGuildPowerActResp.time_act_info.status != 0 && nGuildPowerActResp.time_act_info.status != 5)
            {
                boo5 = true;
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
            }
        }
    }

    public override void BaseUpdateData(object da)
    {
        UpdateShine();
    }

    private void OnTeamworkActInfoResp(params object[] args)
    {
        // The field is overwritten even when the cast yields null, and the next SertSunny replaces
        // it again from the manager.
        nTeamworkActResp = args[1] as TeamworkActResp;
        if (nTeamworkActResp != null)
        {
            UpdateShine();
        }
    }

    private void _OnTimeActivityUpdated(params object[] args)
    {
        UpdateShine();
    }

    private void UpdateShine()
    {
        // Returns while no tabs exist, for example if it is called before Start has built them.
        if (btnList.Count <= 0)
            return;

        int procount0 = 0;
        int procount1 = 0;

        // Re-read on every call so the tab 1 hint follows the manager's latest data.
        nGuildBossActResp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(4);
        if (nGuildBossActResp != null)
        {

            // The loop stops at the first reward with status 1, so procount0 is only ever 0 or 1
            // and acts as a flag; status 1 is the state in which GuildBossActItem lets the player
            // send a reward request.
            for (int i = 0; i < nGuildBossActResp.time_act_info.rewards.Length; i++)
            {
                if (nGuildBossActResp.time_act_info.rewards[i].status == 1)
                {
                    procount0++;
                    break;
                }
            }
        }

        if (nTeamworkActResp != null)
        {
            // Same flag pattern for the teamwork entries, using p_state instead of status.
            for (int i = 0; i < nTeamworkActResp.act_info.Length; i++)
            {
                if (nTeamworkActResp.act_info[i].p_state == 1)
                {
                    procount1++;
                    break;
                }
            }
        }

        // The hint is set to 0 as well as 1, so a dot clears itself once nothing is left at status
        // 1.
        if (procount0 > 0)
        {
            btnList[1].hint.status = 1;
        }
        else
        {
            btnList[1].hint.status = 0;
        }

        if (procount1 > 0)
        {
            btnList[3].hint.status = 1;
        }
        else
        {
            btnList[3].hint.status = 0;
        }
    }
}
