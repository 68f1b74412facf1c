/*
 * Builds a tabbed navigation panel: for each entry in btnNameList it clones a button from
 * btnTmplet into btnGrid and a view from cloneTmplet into viewContainer, and links them so that
 * toggling the button shows that view. A subclass must fill btnNameList and btnViewPathList before
 * this base _FirstInit runs, and Panel calls _FirstInit once, when the panel first finishes
 * opening. OnToggleChange lifts the selected tab above the others. _FunPanel takes a tab index as
 * a string and selects that tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class NavigationPanel : Panel
{   
    public GameObject btnTmplet;
    public UIGrid btnGrid;
    public GameObject viewContainer;
    public GameObject cloneTmplet;
    protected string[] btnNameList;
    protected string[] btnViewPathList;

    protected List<UIButton> btnList = new List<UIButton>();
    protected List<UIToggle> togList = new List<UIToggle>();
    protected List<GameObject> viewList = new List<GameObject>();

    protected override void _FirstInit()
    {
        // With no name list, nothing is built and every list stays empty, so OnToggleChange and
        // _FunPanel do nothing.
        if (btnNameList == null)
        {
            JZLog.LogError("!!!!!!!!!!!!!!!!错误：   请在子类中覆盖_FirstInit方法，定义btnNameList和btnViewPathList");
            return;
        }
        // btnViewPathList is read with the same index, so it must be at least as long as
        // btnNameList.
        for (int i = 0; i < btnNameList.Length; ++i)
        {
            GameObject btnObj = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
            btnObj.GetComponent<UIButton>().SetButtonLabel(btnNameList[i]);
            btnList.Add(btnObj.GetComponent<UIButton>());

            GameObject viewPrefab = NGUITools.AddChild(viewContainer, cloneTmplet);
            viewPrefab.GetComponent<ClonePrefab>().nTypePath = btnViewPathList[i];
            // The toggle's activate list ties the view's active state to this button's toggle
            // state.
            btnObj.GetComponent<UIToggledObjects>().activate.Add(viewPrefab);
            viewList.Add(viewPrefab);          

            togList.Add(btnObj.GetComponent<UIToggle>());
            // Every tab's change event triggers a pass over all tabs, so turning one on and
            // another off keeps every offset correct.
            togList[togList.Count - 1].onChange.Add(new EventDelegate(OnToggleChange));

        }
        // The templates are hidden only after all clones are made, so they do not appear as an
        // extra tab or view.
        btnTmplet.SetActive(false);
        cloneTmplet.SetActive(false);
        btnGrid.Reposition();
    }
    public void OnToggleChange()
    {
        // The count comes from btnList but indexes togList; both are filled in the same loop, so
        // their lengths match.
        int cnt = btnList.Count;
        for (int i = 0; i < cnt; i++)
        {
            UIToggle toggle = togList[i];
            if (toggle.value)
            {
                // Only y changes: a selected tab at (120, -6, 0) moves to (120, -1, 0), and
                // deselecting it sends it back to -6.
                toggle.transform.localPosition = new Vector3(toggle.transform.localPosition.x, -1.0f, toggle.transform.localPosition.z);
            }
            else
            {
                toggle.transform.localPosition = new Vector3(toggle.transform.localPosition.x, -6, toggle.transform.localPosition.z);
            }
        }
    }

    public override void _FunPanel(string funType)
    {
        // A funType of "2" selects the third tab; a non-numeric string makes int.Parse throw, and
        // an index past the last tab is ignored.
        int btnIndex = int.Parse(funType);
        if (btnIndex < btnList.Count)
            btnList[btnIndex].GetComponent<UIToggle>().value = true;
        btnGrid.Reposition();
    }
}
