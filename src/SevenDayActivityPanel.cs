/*
 * Hosts the seven-day login activity tabs. On start and on each enable it reads the manager's
 * cached response and refreshes, and it listens for the manager's update event until destroyed.
 * RefreshTogglez builds one tab per day reached, capped at seven, and labels each with its day
 * number. OnClickToggle hands the selected tab's index and the response to the single page view.
 * On the first refresh with data, the current day's tab is selected.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using System;
using System.Linq;

public class SevenDayActivityPanel : UIViewBase
{
    /// <summary>
    /// 切页克隆模板
    /// </summary>
    [SerializeField]
    public GameObject nToggleClone;

    [SerializeField]
    public ClonePrefab nPageClone;

    [SerializeField]
    public UIScrollView nScroToggle;

    [SerializeField]
    public UIGrid nBaseGrid;

    private NetProtocol.LoginActivityResp _loginActivityResp;
    /// <summary>
    /// Tabs in day order: tab i is day i + 1.
    /// </summary>
    List<UIToggle> basetoggle = new List<UIToggle>();
    List<GameObject> hidetoggle = new List<GameObject>();
    List<UILabel> toggleDesc = new List<UILabel>();
    bool isFirst = true;

    void SetToggleForEach()
    {
        basetoggle.ForEach(e =>
        {
            EventDelegate.Add(e.GetComponent<UIToggle>().onChange, OnClickToggle);
        });
    }

    void Start()
    {
        nToggleClone.SetActive(false);
        _loginActivityResp = NewActivityManager.instance.loginActivityResp;
        if (_loginActivityResp != null)
        {
            RefreshTogglez();
        }
        EventManager.instance.AddEventListener(NewActivityManager.instance, "EVENT_UPDATE_LOGIN_ACTIVITY", _GetRespToRefresh);

    }
    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(NewActivityManager.instance, "EVENT_UPDATE_LOGIN_ACTIVITY", _GetRespToRefresh);
    }

    void OnEnable()
    {
        base.OnEnable();
        _loginActivityResp = NewActivityManager.instance.loginActivityResp;
        if (_loginActivityResp != null)
        {
            RefreshTogglez();
        }
    }

    void OnDisable()
    {
    }

    void CloneAllToggle(NetProtocol.LoginActivityResp info)
    {
        if (info != null)
        {
            // One tab per day reached, at most seven; day 9 still gives seven tabs.
            for (int i = 0; i < info.day && i < 7; i++)
            {
                GameObject go = null;
                UIToggle re = null;
                if (i >= basetoggle.Count)
                {
                    if (null == nToggleClone.gameObject)
                    {
                        return;
                    }
                    go = Instantiate(nToggleClone);
                    go.transform.parent = nToggleClone.transform.parent;
                    // Clones start at zero; nBaseGrid.Reposition below lays them out.
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = nToggleClone.transform.localScale;

                    re = go.GetComponent<UIToggle>();
                    basetoggle.Add(re);

                    UILabel label = go.GetComponentsInChildren<UILabel>(true)[0];
                    UILabel desc = go.GetComponentsInChildren<UILabel>(true)[1];

                    toggleDesc.Add(label);
                    toggleDesc.Add(desc);
                }
                else
                {
                    go = basetoggle[i].gameObject;
                    re = basetoggle[i];
                }
                go.SetActive(true);
            }
        }

        SetToggleForEach();
        nBaseGrid.Reposition();
        // With six or more tabs the content is pivoted top right before the reset, so the scroll
        // rests at the right end. With fewer tabs it rests at the left.
        nScroToggle.contentPivot = basetoggle.Count >= 6 ? UIWidget.Pivot.TopRight : UIWidget.Pivot.TopLeft;
        nScroToggle.ResetPosition();
    }


    /// <summary>
    /// 获取通知重新刷新界面
    /// </summary>
    /// <param name="args"></param>
    void _GetRespToRefresh(params object[] args)
    {
        // Only the first argument is used; a value of any other type casts to null and is ignored.
        if (args != null && args.Length > 0)
        {
            _loginActivityResp = args[0] as NetProtocol.LoginActivityResp;
            if (_loginActivityResp != null)
            {
                RefreshTogglez();
            }
        }
    }

    void RefreshTogglez()
    {
        CloneAllToggle(_loginActivityResp);
        if (_loginActivityResp != null)
        {
            for (int i = 0; i < hidetoggle.Count; i++)
            {
                if (i < _loginActivityResp.day)
                {
                    hidetoggle[i].SetActive(false);
                    basetoggle[i].gameObject.SetActive(true);
                }
                else
                {
                    hidetoggle[i].SetActive(true);
                }
            }
            SetToggleDesc();
            if (isFirst)
            {
                // The first refresh selects the current day's tab, clamped to the last tab; for
                // example, day 10 with seven tabs selects tab 6.
                int index = _loginActivityResp.day - 1;
                if (index >= basetoggle.Count)
                {
                    index = basetoggle.Count - 1;
                }
                basetoggle[index].value = true;
                OnClickToggle();
                isFirst = false;
            }
            else
            {
                OnClickToggle();
            }
        }
    }

    void OnClickToggle()
    {
        if (_loginActivityResp != null)
        {
            for (int i = 0; i < basetoggle.Count; i++)
            {
                // Each selected tab passes its zero-based index to the page.
                if (basetoggle[i].value)
                {
                    nPageClone.SetActive(true);
                    SevenDayActivityPage page = (nPageClone.instance as SevenDayActivityPage);
                    page.SetInfo(i, _loginActivityResp);
                }
            }
        }
    }
    void SetToggleDesc()
    {
        // Both labels of tab k show the text for day k + 1.
        if (toggleDesc.Count % 2 == 0 && toggleDesc.Count / 2 == basetoggle.Count)
        {
            int index = 0;
            for (int i = 0; i < toggleDesc.Count; i++)
            {
                toggleDesc[i].text = "第" + (index + 1) + "天";
                if ((i + 1) % 2 == 0)
                {
                    index++;
                }
            }
        }
    }
    void SetToggleFalse()
    {
        for (int i = 0; i < basetoggle.Count; i++)
        {
            basetoggle[i].value = false;
        }
    }
}
