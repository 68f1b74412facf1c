/*
 * Builds one tab button and its matching view clone from templates, then shows or hides both
 * according to the merge-experience state cached in NewActivityManager. Start does the one-time
 * build and OnEnable re-reads the state each time the view is shown. HideAct relies on btnList and
 * viewList being filled in step, so index 0 of each refers to the same tab. On first activation
 * Unity runs OnEnable before Start, so the state is read before the lists exist and is applied
 * when Start calls HideAct.
 */
using NetProtocol;
using UnityEngine;
using System.Collections.Generic;
////////////////////////////////////////////////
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
/// 【合服有礼】界面;
/// 顶部UIToggle[合服有礼]，与该UI对应;
/// </summary>
public class CS_hefuyouli_ComView : UIViewBase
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
    /// Read from NewActivityManager in OnEnable; HideAct treats null the same as closed.
    /// </summary>
    MergeExpStateResp nMergeExpResp;                                    //触发开放事件;开放状态:0:不开放  1:开放
    TimeActivityInfoResp nCampActResp;                                  //限时活动的触发事件:
    /// <summary>
    /// Paired with btnViewPathList by index: entry i is the label of the button that toggles the
    /// view at path i.
    /// </summary>
    string[] btnNameList = new string[] { "世界经验" };
    string[] btnViewPathList = new string[] { "UI/Prefab/CombinedServiceAct/WorldExpView" };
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
        // Hands the clone the view path that matches this button.
        go1.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[0];
        // NGUI's UIToggledObjects activates the listed objects while the button's toggle is on, so
        // checking this tab shows go1.
        go.GetComponent<UIToggledObjects>().activate.Add(go1);
        viewList.Add(go1);
        // The templates are hidden after cloning so that only the clones are shown.
        btnTmplet.SetActive(false);
        cloneTmplet.SetActive(false);
        // On first activation this is the call that applies the state, because HideAct inside
        // OnEnable found btnList still empty.
        HideAct();
        btnGrid.Reposition();
    }
    private void OnEnable()
    {
        nMergeExpResp = ManagerTemplate<NewActivityManager>.instance.nMergeExpResp;
        HideAct();
        btnGrid.Reposition();
    }
    /// <summary>
    /// 比赛是否开放;
    /// </summary>
    void HideAct()
    {
        // Guards the calls made before Start has created the button.
        if (btnList.Count > 0)
        {
            if (nMergeExpResp != null)
            {
                // Only state 1 shows the tab; any other value hides it.
                if (nMergeExpResp.state == 1)
                {
                    btnList[0].gameObject.SetActive(true);
                }
                else
                {
                    btnList[0].gameObject.SetActive(false);
                    // The view is hidden together with its button so that its content does not
                    // stay visible behind a missing tab.
                    viewList[0].SetActive(false);
                }
            }
            else
            {
                btnList[0].gameObject.SetActive(false);
                viewList[0].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Intentionally empty; this view refreshes itself in OnEnable.
    /// </summary>
    public override void BaseUpdateData(object da)
    {
        
    }
}
