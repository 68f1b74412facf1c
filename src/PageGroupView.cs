/*
 * Pager control with previous and next buttons and a "current/max" label. PageIndex is 1-based and
 * MaxPage is its upper bound. Button clicks, SetCurPage and SetMaxPage each update the label,
 * refresh which buttons are enabled and then fire the callbacks registered through
 * AddChangeCallback, which can read CurPage. SetPageInfo updates the same state without firing
 * those callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
public class ViewPartNamePathObj
{
    public string buttonName;
    public string partPath;
}
public class PageGroupView : UIViewBase {

    public UIButton BtnNext;
    public UIButton BtnPre;

    public UILabel TxtPage;

    private List<EventDelegate> onChange = new List<EventDelegate>();
    private int MaxPage;
    /// <summary>
    /// MaxPage stays 0 until SetMaxPage or SetPageInfo sets it.
    /// </summary>
    private int PageIndex = 1;

    public void AddChangeCallback(EventDelegate.Callback e)
    {
        EventDelegate.Add(onChange, e);
    }

    // Use this for initialization
    void Start () {
        Pool.GetComponent<UIEventListener>(BtnNext).onClick = OnClickNext;
        Pool.GetComponent<UIEventListener>(BtnPre).onClick = OnClickPre;
    }

    private void OnClickPre(GameObject go)
    {
        // On page 1 the click does nothing: the label is unchanged and no callback fires.
        if (PageIndex <= 1)
            return;
        BtnPre.isEnabled = true;
        PageIndex--;
        TxtPage.text = Mathf.Max(1, PageIndex) + "/" + (Mathf.Max(1, MaxPage));
        UpdatePage();
    }

    private void OnClickNext(GameObject go)
    {
        if (PageIndex >= MaxPage)
            return;
        BtnNext.isEnabled = true;
        PageIndex++;
        // With MaxPage 5 and PageIndex 3, the click moves to page 4 and the label reads "4/5".
        TxtPage.text = Mathf.Min(MaxPage, PageIndex) + "/" + Mathf.Max(1, MaxPage);
        UpdatePage();
    }

    void UpdatePage()
    {
		buttonEnable();
        // The buttons are updated first, so callbacks see the final enabled states along with the
        // new CurPage.
        EventDelegate.Execute(onChange);
    }

    public void SetCurPage(int toPage)
    {
        // With MaxPage 5, SetCurPage(9) lands on 5 and SetCurPage(0) lands on 1.
        toPage = Mathf.Max(1, toPage);
        toPage = Mathf.Min(toPage, MaxPage);
        PageIndex = toPage;
        TxtPage.text = Mathf.Max(1, PageIndex) + "/" + (Mathf.Max(1, MaxPage));
        UpdatePage();
    }
    public void SetMaxPage(int maxPage)
    {
        // Re-clamping through SetCurPage means that shrinking from 8 pages to 3 while on page 6
        // moves to page 3 and fires the callbacks.
        MaxPage = Mathf.Max(1, maxPage);
        SetCurPage(CurPage);
    }

    public void SetPageInfo(short page, short max_page)
    {
        // An out-of-range page keeps the old index: page 7 with max_page 5 leaves PageIndex
        // unchanged. MaxPage is taken as given here.
        PageIndex = (page <1 || page >max_page) ? PageIndex : page; 
        MaxPage = max_page;
		buttonEnable ();
        TxtPage.text = Mathf.Max(1, PageIndex) + "/" + Mathf.Max(1, MaxPage);
    }

    public int CurPage
    {
        get{ 
            // Never reports less than 1, even before any maximum is set.
            return Mathf.Max(1, PageIndex); }
    }

	void buttonEnable()
	{
		if (PageIndex <= 1) {
			setEnableStatus (BtnPre, false);
		} else {
			setEnableStatus (BtnPre, true);
		}
		// With MaxPage 1 on page 1, both buttons end up disabled.
		if (PageIndex >= MaxPage) {
			setEnableStatus (BtnNext, false);
		} else {
			setEnableStatus (BtnNext, true);
		}
	}

	void setEnableStatus(UIButton go,bool status)
	{
		// A missing button is skipped, so the pager can run with only one of them assigned.
		if (null != go) {
			go.isEnabled = status;
		}
	}
}
