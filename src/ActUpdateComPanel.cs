/*
 * Builds a tabbed announcement panel with one cloned button per entry of ActivityManager's post
 * label config; clicking a button shows that entry in nPostView. btnList and _actcfg.data share
 * indices, because buttons are created in config order, and both RefreshContent and HideAct rely
 * on that. Refresh runs at first init and on every enable. It selects the first button, shows or
 * hides each button by whether its activity is running, and loads the first entry. Closing the
 * panel may open the daily activity panel afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActUpdateComPanel : Panel
{
    public UIButton nCloseBt;
    public GameObject btnTmplet;
    public UIGrid btnGrid;
    public ActUpdatePostView nPostView;

    /// <summary>
    /// Taken once in _FirstInit; its data list is indexed in step with btnList.
    /// </summary>
    private Config.ActivityPostLabelConfigTbl _actcfg;


    /// <summary>
    /// Holds the buttons in config order, so btnList[i] stands for _actcfg.data[i]; it stays empty
    /// when the config is null or has no data.
    /// </summary>
    List<UIButton> btnList = new List<UIButton>();

    /// <summary>
    /// Closes this panel first, then opens the daily activity panel only when the player manager
    /// reports UI 65 as open.
    /// </summary>
    private void ClickCloseBt(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI(65))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/DailyActivityPanel", true, "0");
        }
    }
     
    /// <summary>
    /// Clones the template once per config entry, labels the clone with the entry's postTitle and
    /// routes its clicks to RefreshContent. The template is hidden only after all cloning, and the
    /// grid is laid out once every clone is in place. Refresh then picks the first entry before the
    /// close button is wired.
    /// </summary>
    protected override void _FirstInit()
    {
        _actcfg = ManagerTemplate<ActivityManager>.instance._actposttpl;
        if (_actcfg != null && _actcfg.data.Count > 0)
        {
            for (int i = 0; i < _actcfg.data.Count; i++)
            {
                GameObject btn = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
                btn.GetComponent<UIButton>().SetButtonLabel(_actcfg.data[i].postTitle);
                btnList.Add(btn.GetComponent<UIButton>());
                Pool.GetComponent<UIEventListener>(btn).onClick = RefreshContent;
            }
        }
        btnTmplet.SetActive(false);
        btnGrid.Reposition();
        Refresh();
        Pool.GetComponent<UIEventListener>(nCloseBt.gameObject).onClick = ClickCloseBt;
    }

    /// <summary>
    /// Finds the clicked button's position in btnList and shows the config entry at that same
    /// position; a GameObject that is not in the list gives -1 and leaves the view unchanged.
    /// </summary>
    private void RefreshContent(GameObject go)
    {
        int index = btnList.FindIndex(e => e.gameObject == go);
        if (index != -1)
        {
            nPostView.SetInfo(_actcfg.data[index]);
        }
    }

    /// <summary>
    /// Re-runs selection and visibility each time the panel is shown; before _FirstInit has filled
    /// btnList, Refresh does nothing.
    /// </summary>
    private void OnEnable()
    {
        Refresh();
    }

    /// <summary>
    /// btnList.Count is above zero only when _actcfg was non-null with data, so HideAct can read
    /// _actcfg.data here. The first button is selected and its content shown whether or not HideAct
    /// leaves it visible.
    /// </summary>
    private void Refresh()
    {
        if (btnList.Count > 0)
        {
            btnList[0].GetComponent<UIToggle>().value = true;
            HideAct();
            RefreshContent(btnList[0].gameObject);
            btnGrid.Reposition();
        }
    }

    /// <summary>
    /// Sets each button's visibility from its postFunctionId: 9999 is always shown, 58 follows
    /// isOpenServiceAct, 78 follows isCombineAct and 76 follows isFeedbackAct. Any other id keeps
    /// whatever active state the button already has.
    /// </summary>
    private void HideAct()
    {
        for (int i = 0; i < _actcfg.data.Count; i++)
        {
            if (_actcfg.data[i].postFunctionId != 9999)
            {
                if (_actcfg.data[i].postFunctionId == 58)
                {
                    if (isOpenServiceAct())
                    {
                        btnList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        btnList[i].gameObject.SetActive(false);
                    }
                }
                else if (_actcfg.data[i].postFunctionId == 78)
                {
                    if (isCombineAct())
                    {
                        btnList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        btnList[i].gameObject.SetActive(false);
                    }
                }
                else if (_actcfg.data[i].postFunctionId == 76)
                {
                    if (isFeedbackAct())
                    {
                        btnList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        btnList[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                btnList[i].gameObject.SetActive(true);
            }
        }
    }

    //开服 跨服活动
    private bool isOpenServiceAct()
    {
        // True as soon as any one of the six responses checked below is non-null, false only when
        // all six are null; for example, nGuildPkInfoResp alone gives true.
        bool ret = false;
        if (ManagerTemplate<NewActivityManager>.instance.openserviceResp == null &&
            ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(4) == null &&
            ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(6) == null &&
            ManagerTemplate<NewActivityManager>.instance.nGuildPkInfoResp == null &&
            ManagerTemplate<NewActivityManager>.instance.nTeamworkActResp == null &&
            ManagerTemplate<NewActivityManager>.instance.nGuildPowerActResp == null)
        {
            ret = false;
        }
        else
        {
            ret = true;
        }
        return ret;
    }
    //合服活动
    private bool isCombineAct()
    {
        // True when the merge-exp response exists with state 1, or when an all-time activity
        // response exists for 1001.
        bool ret = false;
        if (ManagerTemplate<NewActivityManager>.instance.nMergeExpResp != null &&
            ManagerTemplate<NewActivityManager>.instance.nMergeExpResp.state == 1)
        {
            return true;
        }
        if (ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(1001) != null)
        {
            return true;
        }

        return ret;
    }
    //反馈活动
    private bool isFeedbackAct()
    {
        //翅膀
        NetProtocol.WingActInfoResp wingResp = ManagerTemplate<MountManager>.instance.nWingActResp;
        // Each response list is scanned only until the first entry with a_state 2 or 3; a null
        // response leaves its flag false.
        bool wingReward = false;
        if (wingResp != null)
        {
            foreach (NetProtocol.MountActivityInfo info in wingResp.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    wingReward = true;
                    break;
                }
            }
        }

        NetProtocol.MountActivityInfoResp mountResp = ManagerTemplate<MountManager>.instance.nMountActResp;
        bool mountReward = false;
        if (mountResp != null)
        {
            foreach (NetProtocol.MountActivityInfo info in mountResp.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    mountReward = true;
                    break;
                }
            }
        }

        NetProtocol.GemstoneActivityInfoResp stoneResp = ManagerTemplate<MountManager>.instance.nStoneActResp;
        bool stoneReward = false;
        if (stoneResp != null)
        {
            foreach (NetProtocol.MountActivityInfo info in stoneResp.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    stoneReward = true;
                    break;
                }
            }
        }

        NetProtocol.KillBossActivityInfoResp bossResp = ManagerTemplate<NewActivityManager>.instance.mKillBossInfoResp;
        bool bossReward = false;
        if (bossResp != null)
        {
            foreach (NetProtocol.MountActivityInfo info in bossResp.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    bossReward = true;
                    break;
                }
            }
        }

        // This response carries a single status instead of a list and is checked against the same
        // values 2 and 3.
        NetProtocol.KillSpecialBossActivityInfoResp specialBossResp = ManagerTemplate<ActivityManager>.instance.nKillSpecialBossInfoResp;
        bool specialBossReward = false;
        if (specialBossResp != null)
        {
            if (specialBossResp.status == 2 || specialBossResp.status == 3)
            {
                specialBossReward = true;
            }
        }

        return wingReward || mountReward || stoneReward || bossReward || specialBossReward;

    }
}
