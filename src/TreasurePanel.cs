/*
 * Builds a tabbed panel. For each name in btnNameList it clones one button and one page view, ties
 * the button to that view through UIToggledObjects, and stores both in parallel lists that share
 * one index. Each page's ClonePrefab first gets its path with the flag false. A click later turns
 * the button's name back into the index and calls SetTypePath again with true. The button at
 * BTN_STONE_INDEX also carries the stone red-point hint.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

public class TreasurePanel : Panel {
    static TreasurePanel() {
        BTN_STONE_INDEX = 0;
    }

    protected override void _FirstInit() {
        btnTmplet.SetActive(true);
        // btnNameList sets the tab count, and btnViewPathList is read with the same index in the
        // path loop below, so it needs at least as many entries.
        for (int i = 0; i < btnNameList.Length; i++) {
            GameObject btnObj = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
            // The index is stored as the object name so RestClone can recover it with int.Parse.
            btnObj.name = i.ToString();
            btnObj.GetComponent<UIButton>().SetButtonLabel(btnNameList[i], true);
            btnObj.SetActive(true);
            UIEventListener.Get(btnObj).onClick = RestClone;
            btnList.Add(btnObj.GetComponent<UIButton>());                           //收集容器

            GameObject viewObj = NGUITools.AddChild(PageContainer, cloneTmplet);
            ClonePrefab cp = viewObj.GetComponent<ClonePrefab>();
            viewObj.SetActive(true);
            viewList.Add(viewObj);                                                  //收集容器
            cloneList.Add(cp);

            btnObj.GetComponent<UIToggledObjects>().activate.Add(viewObj);          //绑定按钮与视图的关系
        }
        // The template is active only while it is being cloned; it is hidden again before
        // Reposition lays out the grid.
        btnTmplet.SetActive(false);
        btnGrid.Reposition();


        for (int i = 0; i < cloneList.Count; i++) {
            cloneList[i].SetTypePath(btnViewPathList[i], false);
        }
        cloneTmplet.SetActive(false);

        //注册当前按钮与红点的关系
        ManagerTemplate<RedPointManager>.instance.bindView("ROLE_STONE", btnList[BTN_STONE_INDEX].hint);
    }

    private void RestClone(GameObject go) {
        int i = int.Parse(go.name);
        // openIndex starts at -1, so the first click on any tab runs; further clicks on the tab
        // already open do nothing.
        if (i == openIndex) return;
        openIndex = i;
        if (i < btnViewPathList.Length) {
            cloneList[i].SetTypePath(btnViewPathList[i],true);
        }
    }

    #region property
    public GameObject btnTmplet;//按钮
    public UIGrid btnGrid;//按钮组
    public GameObject PageContainer;//视图父容器
    public GameObject cloneTmplet;//视图
    private int openIndex=-1;
    #endregion

    #region fields
    private static int BTN_STONE_INDEX;

    private string[] btnNameList = new string[] { "宝石" };
    private string[] btnViewPathList = new string[] { "UI/Prefab/BackPack/StoneView"};

    private List<UIButton> btnList = new List<UIButton>();
    private List<GameObject> viewList = new List<GameObject>();
    private List<ClonePrefab> cloneList = new List<ClonePrefab>();
    #endregion
}
