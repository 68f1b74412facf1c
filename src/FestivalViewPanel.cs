/*
 * Builds a tab list of festival activities, with one toggle button and one page view per activity,
 * and keeps them in step with the server clock. Start creates tabs for open activities, hides the
 * two templates, then runs ForLoard and UpdateShine. Later enables rerun those two. ForLoard
 * shows, hides or adds tabs according to each activity's time window. UpdateShine binds red-point
 * keys to buttons by list position. Each button's name is its activity id, which ForLoard and
 * OnToggleChanged use to match buttons with config rows; toggling a tab fills the shared
 * description view.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers.Helper;

public class FestivalViewPanel : UIViewBase
{
    public GameObject btnTmplet;
    public UIGrid btnGrid;
    public GameObject viewCon;
    public GameObject cloneTmplet;
    public UIButton btnClose;
    public FestivalDescInfo descInfoView;

    /// <summary>
    /// Buttons and views are appended together, so index i in both lists belongs to the same
    /// activity, and indexes follow creation order.
    /// </summary>
    private List<UIButton> btnList = new List<UIButton>();
    private List<GameObject> viewList = new List<GameObject>();
    private bool isFirst = true;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickedClose;
        // With no config table no tabs are built, and the return comes before btnTmplet and
        // cloneTmplet are hidden.
        if(ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl == null)
        {
            return;
        }
        List<Config.OperateActivityData> configDataList = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data;
        int nowTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        for (int i = 0; i < configDataList.Count;i++)
        {
            if(HolidayActivityLogic.ActivityIsOpen(configDataList[i]))
            {
                CreatePageView(configDataList[i]);
            }
        }
        btnTmplet.SetActive(false);
        cloneTmplet.SetActive(false);
        btnGrid.Reposition();
        ForLoard();
        UpdateShine();
    }

    void OnButtonClick(UIButton btn)
    {
        // Clicking a tab clears the once-state of the red point tied to that button's hint.
        ManagerTemplate<RedPointManager>.instance.DisableOnceState(btn.hint.id);
    }

    UIButton CreatePageView(Config.OperateActivityData operateActivityData)
    {
        // AddChild instantiates a copy of the template under the grid, so the template itself
        // remains the source for every clone.
        GameObject btnObj = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
        btnObj.GetComponent<UIButton>().SetButtonLabel(operateActivityData.name);
        UIButton btn = btnObj.GetComponent<UIButton>();
        EventDelegate.Add(btn.onClick, () =>
        {
            OnButtonClick(btn);
        });
        btnList.Add(btn);
        // The id as text becomes the object name. OnToggleChanged parses it back with int.Parse,
        // and ForLoard compares it as a string.
        btnObj.name = operateActivityData.id + "";

        GameObject viewObj = NGUITools.AddChild(viewCon, cloneTmplet);
        // The clone receives the whole config row plus the address panel path for its content.
        viewObj.GetComponent<ClonePrefab>().SetDataEx(operateActivityData);
        viewObj.GetComponent<ClonePrefab>().nTypePath = operateActivityData.address.panel;
        // UIToggledObjects activates viewObj while this toggle is on, so selecting a tab shows its
        // page.
        btnObj.GetComponent<UIToggledObjects>().activate.Add(viewObj);
        EventDelegate.Add(btnObj.GetComponent<UIToggle>().onChange, OnToggleChanged);

        // Count - 1 is the index just taken by the Add above; for example, the third button gets
        // 2.
        AddToggleClickAction(btnObj, btnList.Count - 1);

        viewList.Add(viewObj);
        return btnObj.GetComponent<UIButton>();
    }

    void OnToggleChanged()
    {
        if (btnList == null || btnList.Count == 0)
        {
            return;
        }
        UIButton btnToggled = new UIButton();
        int toggledIndex = 0;
        // The first toggle whose value is true counts as the selected tab, and its position is
        // passed on as the index.
        for (int i = 0; i < btnList.Count; i++)
        {
            if (btnList[i].GetComponent<UIToggle>().value)
            {
                btnToggled = btnList[i];
                toggledIndex = i;
                break;
            }
        }
        if (btnToggled == null)
        {
            return;
        }
        List<Config.OperateActivityData> configDataList = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data;
        Config.OperateActivityData configData = configDataList.Find(e => { return e.id == int.Parse(btnToggled.name); });
        if(configData != null && configData.isShowDesc == 1)
        {
            descInfoView.SetInfo(configData, toggledIndex);
        }
        // The description view is shown only for rows whose isShowDesc equals 1.
        descInfoView.gameObject.SetActive(configData.isShowDesc == 1);
    }

    string GetValidTime(Config.OperateActivityData configData)
    {
        return ManagerTemplate<TimeManager>.instance.GetDateByFormat(configData.openTime, "MM月dd日 HH:mm") + " - " + ManagerTemplate<TimeManager>.instance.GetDateByFormat(configData.disappearTime, "MM月dd日 HH:mm");
    }

    public void UpdateShine()
    {
        // Each block runs only when the list is long enough for its fixed index. For example, with
        // 2 buttons and an index of 2, that key is not bound.
        if (btnList.Count > HolidayActivityLogic.ONLINE_ACT_INDEX)
        {
            ManagerTemplate<RedPointManager>.instance.bindView("HOLIDAY_ONLINE_ACT", btnList[HolidayActivityLogic.ONLINE_ACT_INDEX].hint);
            ManagerTemplate<RedPointManager>.instance.openOnceState("HOLIDAY_ONLINE_ACT");
        }

        if (btnList.Count > HolidayActivityLogic.FIRST_FESTIVAL_SHOP)
        {
            ManagerTemplate<RedPointManager>.instance.bindView("FIRST_FESTIVAL_SHOP", btnList[HolidayActivityLogic.FIRST_FESTIVAL_SHOP].hint);
            ManagerTemplate<RedPointManager>.instance.openOnceState("FIRST_FESTIVAL_SHOP");
        }

        if (btnList.Count > HolidayActivityLogic.HOLIDAY_FEEDBACK_ACT)
        {
            ManagerTemplate<RedPointManager>.instance.bindView("HOLIDAY_FEEDBACK_ACT", btnList[HolidayActivityLogic.HOLIDAY_FEEDBACK_ACT].hint);
            ManagerTemplate<RedPointManager>.instance.openOnceState("HOLIDAY_FEEDBACK_ACT");
        }

        if (btnList.Count > HolidayActivityLogic.FIRST_FESTIVAL_RECHARGE)
        {
            ManagerTemplate<RedPointManager>.instance.bindView("FIRST_FESTIVAL_RECHARGE", btnList[HolidayActivityLogic.FIRST_FESTIVAL_RECHARGE].hint);
            ManagerTemplate<RedPointManager>.instance.openOnceState("FIRST_FESTIVAL_RECHARGE");
        }
    }

    void ForLoard()
    {
        if (btnList == null)
        {
            return;
        }
        if (ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl == null)
        {
            return;
        }
        List<Config.OperateActivityData> configDataList = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data;
        int nowTime = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        for (int i = 0; i < configDataList.Count; i++)
        {
            UIButton btnObj = btnList.Find(e => { return e.name == configDataList[i].id + ""; });
            // A tab is visible from trailerTime up to, but not including, disappearTime. Example
            // with trailer 100, open 200 and disappear 300: now 150 shows it with BlackSprite on,
            // now 250 shows it with BlackSprite off, and now 300 hides it.
            if (configDataList[i].trailerTime <= nowTime && configDataList[i].disappearTime > nowTime)
            {
                bool isOpen = true;
                if (nowTime < configDataList[i].openTime)
                {
                    isOpen = false;
                }
                if (btnObj != null)
                {
                    btnObj.gameObject.SetActive(true);
                }
                else
                {
                    // An activity that entered its window after Start gets its tab and page
                    // created here.
                    btnObj = CreatePageView(configDataList[i]);
                    btnObj.gameObject.SetActive(true);
                }
                Transform trans = btnObj.gameObject.transform.FindChild("BlackSprite");
                if (trans != null)
                {
                    // The BlackSprite child, when present, marks a tab whose activity has not
                    // opened yet.
                    trans.gameObject.SetActive(!isOpen);
                }
                
            }
            else
            {
                if (btnObj != null)
                {
                    btnObj.gameObject.SetActive(false);
                }
            }
        }
        btnGrid.Reposition();
    }

    /// <summary>
    /// OnEnable runs before Start, while btnList is still empty. On the first enable ForLoard
    /// and UpdateShine are left to Start.
    /// </summary>
    void OnEnable()
    {
        if (isFirst)
        {
            isFirst = false;
            return;
        }
        // Later enables recheck every window, since the clock has moved on since the last pass.
        ForLoard();
        UpdateShine();
    }

    void OnClickedClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Festival/FestivalPanel");
    }

    void AddToggleClickAction(GameObject btnObj, int i)
    {
        // This handler runs alongside OnToggleChanged on the same onChange event and carries the
        // tab's index.
        EventDelegate.Add(btnObj.GetComponent<UIToggle>().onChange, () =>
        {
            onUIToggleClick(i);

        });
    }

    void onUIToggleClick(int i)
    {
        // Red points for the shop and recharge keys are updated from the index of the tab whose
        // toggle changed.
        FestivalActivityLogic.UpdateRedPoint(i, HolidayActivityLogic.FIRST_FESTIVAL_SHOP, btnList, "FIRST_FESTIVAL_SHOP");
        FestivalActivityLogic.UpdateRedPoint(i, HolidayActivityLogic.FIRST_FESTIVAL_RECHARGE, btnList, "FIRST_FESTIVAL_RECHARGE");
    }
}
