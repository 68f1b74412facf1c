/*
 * Builds a single tab button and view clone for the camp activity, then shows or hides them from
 * the camp time-activity status held by NewActivityManager. Start does the build once, and
 * OnEnable fetches a fresh response and reapplies visibility on every show. Because Unity runs
 * OnEnable before Start on first activation, the HideAct call in Start applies the response read
 * just before it. btnList and viewList are filled in parallel, so index 0 of each belongs to the
 * same tab.
 */
using NetProtocol;
using UnityEngine;
using System.Collections.Generic;
//----------------------------------------
//----------主界面顶部效果如下)
//-合服大比拼____王者争霸____合服有礼____合服商城
//-|                          |          |        |
//-|                          |          |   	   |-------直接打开，有礼行为:领取需要等级限制。到达再领取
//-|                          |          |----右侧直接显示【合服有礼】UI界面
//-|                          |---------跳转游戏中的目前的[王者争霸]界面，选择活动状态”进入报名”，跳转到目前的王者争霸界面
//-|---------大比拼界面，使用UI界面
//---------------------------
/// <summary>
/// 【王者争霸】界面,就是沙城争霸的界面
/// 顶部UIToggle[王者争霸]，与该UI对应;
/// </summary>
public class CS_wanzhezhengba_ComView : UIViewBase
{
    //alignLeftButton按键的克隆
    public GameObject btnTmplet;
    //按键为UIGRID
    public UIGrid btnGrid;
    //按键对应的活动界面容器
    public GameObject viewCon;
    //活动界面，根据按键添加的克隆
    public GameObject cloneTmplet;
    MergeExpStateResp nMergeExpResp;                                    //触发开放事件;开放状态:0:不开放  1:开放
    /// <summary>
    /// Fetched in OnEnable; a null value means no camp activity response exists and the tab is
    /// hidden.
    /// </summary>
    TimeActivityInfoResp nCampActResp;                                  //限时活动的触发事件:

    string[] btnNameList = new string[] { "沙城争霸" };
    /// <summary>
    /// The index matches btnNameList: the button labelled at entry i toggles the clone given the
    /// path at entry i.
    /// </summary>
    string[] btnViewPathList = new string[] { "UI/Prefab/CombinedServiceAct/CampActView" };
    List<UIButton> btnList = new List<UIButton>();
    List<GameObject> viewList = new List<GameObject>();
    private void Start()
    {
        //--------------------------顶部按键------
        GameObject go = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
        go.GetComponent<UIButton>().SetButtonLabel(btnNameList[0], true);
        btnList.Add(go.GetComponent<UIButton>());
        //--------------------------唤起的窗口-----
        GameObject go1 = NGUITools.AddChild(viewCon, cloneTmplet);
        go1.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[0];
        // Links the button's toggle to the clone so that selecting the tab activates this view.
        go.GetComponent<UIToggledObjects>().activate.Add(go1);
        viewList.Add(go1);
        // The templates are hidden after cloning so that only the generated tab remains visible.
        btnTmplet.SetActive(false);
        cloneTmplet.SetActive(false);
        HideAct();
        btnGrid.Reposition();
    }
    private void OnEnable()
    {
        // Re-queried on every enable, so a status change that happens while the view is closed
        // shows up the next time it opens.
        nCampActResp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp((int)game_config.activity_time.camp);
        HideAct();
        btnGrid.Reposition();
    }
    void HideAct()
    {
        // The check is skipped until Start has created the button.
        if (btnList.Count > 0)
        {
            if (nCampActResp != null)
            {
                // Statuses change and END hide the tab and its view; every other status shows the
                // tab. The view itself is left to the toggle.
                if (nCampActResp.time_act_info.status == (int)game_config.state_type.change || nCampActResp.time_act_info.status == (int)game_config.state_type.END)
                {
                    btnList[0].gameObject.SetActive(false);
                    viewList[0].SetActive(false);
                }
                else
                {
                    btnList[0].gameObject.SetActive(true);
                }
            }
            else
            {
                // Without a response the tab is hidden just as it is for an ended activity.
                btnList[0].gameObject.SetActive(false);
                viewList[0].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Intentionally empty; data is pulled in OnEnable instead.
    /// </summary>
    public override void BaseUpdateData(object da)
    {
        
    }
}
