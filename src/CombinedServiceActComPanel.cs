/*
 * Builds four tab buttons and four matching view clones on first init, then on each open uses a
 * function string to choose which tab to select once HideAct has set visibility. HideAct always
 * hides tabs 0 and 3. It shows tab 1 when a camp time-activity response exists and tab 2 when the
 * merge-experience state is 1. btnList and viewList are filled in parallel, so index i of both
 * refers to the same tab.
 */
using NetProtocol;
using UnityEngine;
using System.Collections.Generic;
//------------------------------------------------------------------------------------
//------------------------------------------------------------------------------------
//----------主界面顶部效果如下)
//-合服大比拼____王者争霸____合服有礼____合服商城
//-|                          |          |        |
//-|                          |          |   	   |-------直接打开，有礼行为:领取需要等级限制。到达再领取
//-|                          |          |----右侧直接显示【合服有礼】UI界面:  // main file: CS_hefuyouli_ComView.cs
//-|                          |---------跳转游戏中的目前的[王者争霸]界面，选择活动状态”进入报名”，跳转到目前的王者争霸界面:  // main file: CS_wanzhezhengba_ComView；沙城报名界面在:CampActView.cs
//-|---------大比拼界面，使用UI界面   // main file: OpenServicePanel.cs
//---------------------------
/// <summary>
/// 【合服大比拼】界面;
/// </summary>
public class CombinedServiceActComPanel : Panel
{
    //alignLeftButton按键的克隆
    public GameObject btnTmplet;
    //按键为UIGRID
    public UIGrid btnGrid;
    //按键对应的活动界面容器
    public GameObject viewCon;
    //活动界面，根据按键添加的克隆
    public GameObject cloneTmplet;

    /// <summary>
    /// Index i pairs with btnViewPathList[i], and _FunPanel treats the same index as the tab
    /// number.
    /// </summary>
    string[] btnNameList = new string[] { "合服大比拼", "王者争霸", "合服有礼", "合服商城"};
    string[] btnViewPathList = new string[] { "UI/Prefab/ExcitingAct/OpenServicePanel", "UI/Prefab/CombinedServiceAct/CS_wanzhezhengba_ComView", "UI/Prefab/CombinedServiceAct/CS_hefuyouli_ComView", "UI/Prefab/ExcitingAct/GoldInvestment"};
    List<UIButton> btnList = new List<UIButton>();
    List<GameObject> viewList = new List<GameObject>();



    /// <summary>
    /// Each block clones a button into the grid and a view into viewCon, links them through
    /// UIToggledObjects, and appends both to the lists at the same index.
    /// </summary>
    protected override void _FirstInit()
    {
        //--------------------------顶部按键------
        GameObject go = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
        go.GetComponent<UIButton>().SetButtonLabel(btnNameList[0], true);
        btnList.Add(go.GetComponent<UIButton>());
        //--------------------------唤起的窗口-----
        GameObject go1 = NGUITools.AddChild(viewCon, cloneTmplet);
        go1.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[0];
        go.GetComponent<UIToggledObjects>().activate.Add(go1);
        viewList.Add(go1);

        //--------------------------顶部按键------
        GameObject go111 = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
        go111.GetComponent<UIButton>().SetButtonLabel(btnNameList[1], true);
        btnList.Add(go111.GetComponent<UIButton>());
        //--------------------------唤起的窗口-----
        GameObject go111_1 = NGUITools.AddChild(viewCon, cloneTmplet);
        go111_1.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[1];
        go111.GetComponent<UIToggledObjects>().activate.Add(go111_1);
        viewList.Add(go111_1);

        //--------------------------顶部按键------
        GameObject go1111 = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
        go1111.GetComponent<UIButton>().SetButtonLabel(btnNameList[2], true);
        btnList.Add(go1111.GetComponent<UIButton>());
        //--------------------------唤起的窗口-----
        GameObject go1111_1 = NGUITools.AddChild(viewCon, cloneTmplet);
        go1111_1.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[2];
        go1111.GetComponent<UIToggledObjects>().activate.Add(go1111_1);
        viewList.Add(go1111_1);

        GameObject go11 = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
        go11.GetComponent<UIButton>().SetButtonLabel(btnNameList[3], true);
        btnList.Add(go11.GetComponent<UIButton>());
        //--------------------------唤起的窗口-----
        GameObject go11_1 = NGUITools.AddChild(viewCon, cloneTmplet);
        go11_1.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[3];
        go11.GetComponent<UIToggledObjects>().activate.Add(go11_1);
        viewList.Add(go11_1);
        // The templates are hidden after all clones exist so that they never appear as extra tabs.
        btnTmplet.SetActive(false);
        cloneTmplet.SetActive(false);

        btnGrid.Reposition();
    }

    public override void _FunPanel(string funType)
    {
        // funType must be numeric text, because int.Parse throws on anything else.
        int type = int.Parse(funType);
        // Visibility is refreshed first so that the activeInHierarchy checks below see the current
        // activity state.
        HideAct();
        // The requested tab is selected when visible; otherwise the loop below selects the first
        // visible tab, so a hidden request falls back.
        if(type < btnList.Count && btnList[type].gameObject.activeInHierarchy)
        {
            btnList[type].GetComponent<UIToggle>().value = true;
        }
        else
        {
            // Example: funType "3" names tab 3, which HideAct always hides, so the loop selects
            // tab 1 when a camp response exists. If no tab is visible, none is selected.
            for (int i = 0;i < btnList.Count;i++ )
            {
                if (btnList[i].gameObject.activeInHierarchy)
                {
                    btnList[i].GetComponent<UIToggle>().value = true;
                    break;
                }
            }
        }
        // Repositions after the visibility changes so that the grid closes the gaps left by hidden
        // tabs.
        btnGrid.Reposition();
    }
    void HideAct()
    {        
        // Tab 0 is hidden unconditionally, whatever the activity state.
        if (btnList.Count > 0 )
        {
            btnList[0].gameObject.SetActive(false);
            viewList[0].SetActive(false);
        }
        if (btnList.Count > 1)
        {
                // Only the presence of a camp response is checked here; its status is not
                // examined.
                if (ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp((int)game_config.activity_time.camp)==null)
                 {
                     btnList[1].gameObject.SetActive(false);
                     viewList[1].SetActive(false);
                 }
                 else
                 {
                     btnList[1].gameObject.SetActive(true);
                 }
        }
        if (btnList.Count > 2)
        {
            //合服有礼界面，是否开放
            if (ManagerTemplate<NewActivityManager>.instance.nMergeExpResp == null)
            {
                btnList[2].gameObject.SetActive(false);
                viewList[2].SetActive(false);
            }
            else
            {
                // Only state 1 opens this tab; any other value hides the tab and its view.
                if (ManagerTemplate<NewActivityManager>.instance.nMergeExpResp.state == 1)
                {
                    btnList[2].gameObject.SetActive(true);
                }
                else
                {
                    btnList[2].gameObject.SetActive(false);
                    viewList[2].SetActive(false);
                }
            }
        }
        if (btnList.Count > 3)
        {
            // Tab 3 is hidden unconditionally, just like tab 0.
            btnList[3].gameObject.SetActive(false);
            viewList[3].SetActive(false);
        }

        
    }

}
