/*
 * Base view for dungeon scenes. While enabled, a coroutine calls the virtual UpdateData every half
 * second and refreshes the shared ScrollInfoView. Subclasses hook enable, disable and label clicks
 * through virtual methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DungeonSceneBase : UIViewBase
{
    /// <summary>
    /// Static, so every DungeonSceneBase shares the one view set by the latest SetScrollInfoView
    /// call.
    /// </summary>
    static ScrollInfoView mScrollInfoView;

    protected virtual void OnEnableView()
    {

    }
    protected virtual void OnDisableView()
    {

    }

    protected virtual void UpdateData()
    {

    }

    protected virtual void ClickLab(string name)
    {

    }

    protected void SetExContent(string content)
    {
        mScrollInfoView.SetPanelContent(content);
    }

    void OnEnable()
    {
        OnEnableView();
        // A new update loop is started on each enable.
        StartCoroutine(PlayFun());
    }

    void UpdateEx()
    {
        UpdateData();
        if (mScrollInfoView != null)
        {
            mScrollInfoView.ShowAllDec();
        }
    }

    IEnumerator PlayFun()
    {
        while (true)
        {
            UpdateEx();
            yield return new WaitForSeconds(0.5f);
        }
    }

    void OnDisable()
    {
        OnDisableView();
    }

    public void SetScrollInfoView(ScrollInfoView view)
    {
        mScrollInfoView = view;
        // Routes label clicks to this instance's ClickLab and refreshes at once.
        mScrollInfoView.SetActionEvent(ClickLab);
        UpdateEx();
    }


    public ScrollInfoView GetScrollInfoView()
    {
        return mScrollInfoView;
    }

    public bool SetTimeBoCiEx(int i, string data)
    {
        if (mScrollInfoView != null)
        {
            mScrollInfoView.SetDecExtern(i, data);
            return true;
        }
        return false;
    }

    public static string SetDefaultColor(string szText)
    {
        return ColorConst.colorStringA + szText + "[-]";
    }
}
