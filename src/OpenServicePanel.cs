/*
 * Hosts the opening-server activity tabs. On enable it listens for the activity response and asks
 * the activity manager for data; on disable it removes the listener and sets a red-point count to
 * zero. When the response arrives, CloneAllToggle makes or reuses one live tab per ranked activity
 * and one placeholder tab per config row. RefreshTogglez then shows live tabs over placeholders
 * for the entries that have data and labels them from the config table. OnClickToggle pushes the
 * selected activity into the single page view. On the first refresh the last live tab is selected
 * and the tab strip is scrolled to it.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using System;
using System.Linq;
using NetProtocol;
public class OpenServicePanel : UIViewBase
{
    /// <summary>
    /// 切页克隆模板
    /// </summary>
    [SerializeField]
    public GameObject nToggleClone;
    [SerializeField]
    public GameObject nHideToggleClone;

    [SerializeField]
    public ClonePrefab nPageClone;

    [SerializeField]
    public UIScrollView nScroToggle;

    [SerializeField]
    public UIGrid nBaseGrid;

    [SerializeField]
    public UIGrid nHideGrid;

    /// <summary>
    /// Live tabs, one per entry of the response's open_activity_rank array, in the same order.
    /// </summary>
    List<UIToggle> basetoggle = new List<UIToggle>();
    /// <summary>
    /// Placeholder tabs, one per config table row, shown where no live tab covers that index.
    /// </summary>
    List<GameObject> hidetoggle = new List<GameObject>();

    /// <summary>
    /// 是否多克隆一个toggle
    /// </summary>
    bool isSameToggleTrue = false;

    /// <summary>
    /// Holds two labels per live tab, in tab order: entries 2k and 2k+1 belong to tab k.
    /// </summary>
    List<UILabel> toggleDesc = new List<UILabel>();
    private NetProtocol.GetOpenActivityResp openserviceResp = null;
    private Config.OpenServerActivityConfigTbl ostbl;

    int indexTrue = -1;
    /// <summary>
    /// 是否第一次初始化
    /// </summary>
    bool isFirst = true;
    void SetToggleForEach()
    {
        // Wires each live tab's change event to OnClickToggle, so a selection change refreshes the
        // page.
        basetoggle.ForEach(e =>
        {
            EventDelegate.Add(e.GetComponent<UIToggle>().onChange, OnClickToggle);
        });
    }

    void Start()
    {
        nToggleClone.SetActive(false);
        nHideToggleClone.SetActive(false);
    }
    void OnEnable()
    {
        // The listener is added before the request is sent, so it is already in place when the
        // reply is handled.
        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_OPEN_ACTIVITY_RESP, GetRespToRefresh);
        ostbl = NewActivityManager.instance.getopenServerTbl;
        NewActivityManager.instance.GetOpenInfo(1001);
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_OPEN_ACTIVITY_RESP, GetRespToRefresh);
        RedPointManager.instance.updateRedPoint("NEW_ACTIVITY" + 8, 0);
    }

    void CloneAllToggle(NetProtocol.GetOpenActivityResp info)
    {
        if (info != null)
        {
            for (int i = 0; i < info.open_activity_rank.Length; i++)
            {
                GameObject go = null;
                UIToggle re = null;
                if (i >= basetoggle.Count)
                {
                    Vector3 position = nToggleClone.transform.localPosition;

                    // Tabs are laid out 176 units apart along x from the template; for example,
                    // tab 3 sits at template x + 528.
                    position.x = position.x + 176 * i;

                    go = Instantiate(nToggleClone);
                    re = go.GetComponent<UIToggle>();
                    go.transform.parent = nToggleClone.transform.parent;
                    go.transform.localScale = nToggleClone.transform.localScale;

                    go.transform.localPosition = position;
                    basetoggle.Add(re);

                    // The first two labels found in the clone, inactive ones included, become the
                    // tab's title and description. The prefab therefore needs at least two labels.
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

        if (ostbl != null)
        {
            for (int i = 0; i < ostbl.data.Count; i++)
            {
                GameObject go = null;
                if (i >= hidetoggle.Count)
                {
                    Vector3 position = nHideToggleClone.transform.localPosition;

                    // Placeholders use the same 176-unit spacing as live tabs, so placeholder i
                    // sits exactly where live tab i would.
                    position.x = position.x + 176 * i;
                    go = Instantiate(nHideToggleClone);
                    go.transform.parent = nHideToggleClone.transform.parent;
                    go.transform.localScale = nHideToggleClone.transform.localScale;

                    go.transform.localPosition = position;
                    hidetoggle.Add(go);
                }
                else
                {
                    go = hidetoggle[i].gameObject;
                }
                go.SetActive(true);
            }
        }
        SetToggleForEach();
    }


    /// <summary>
    /// 获取通知重新刷新界面
    /// </summary>
    /// <param name="args"></param>
    void GetRespToRefresh(params object[] args)
    {
        // The response is taken from the second argument. Any other type there casts to null and
        // is ignored.
        openserviceResp = args[1] as NetProtocol.GetOpenActivityResp;
        if (openserviceResp != null)
        {
            RefreshTogglez();
        }
    }

    void RefreshTogglez()
    {
        CloneAllToggle(openserviceResp);
        if (openserviceResp != null)
        {
            for (int i = 0; i < hidetoggle.Count; i++)
            {
                // For indices covered by the response, the live tab is shown and its placeholder
                // hidden. Beyond that range the placeholder shows, and any leftover live tab is
                // hidden.
                if (i < openserviceResp.open_activity_rank.Length)
                {
                    hidetoggle[i].SetActive(false);
                    basetoggle[i].gameObject.SetActive(true);
                }
                else
                {
                    hidetoggle[i].SetActive(true);
                    if (i < basetoggle.Count)
                    {
                        basetoggle[i].gameObject.SetActive(false);
                    }
                }
            }
            SetToggleDesc();
            // Only the first refresh with data picks a tab, choosing the last response entry. With
            // 4 entries, tab 3 is selected and the strip is scrolled by 4.5. Later refreshes keep
            // the current selection.
            if (isFirst && openserviceResp.open_activity_rank.Length > 0)
            {
                int index = openserviceResp.open_activity_rank.Length - 1;
                basetoggle[index].value = true;
                OnClickToggle();
                nScroToggle.Scroll(index * 1.5f);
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
        if (openserviceResp != null)
        {
            for (int i = 0; i < basetoggle.Count; i++)
            {
                // Every selected tab with a matching non-null response entry drives the page,
                // passing that activity's info id and its rank data.
                if (basetoggle[i].value && i < openserviceResp.open_activity_rank.Length && (openserviceResp.open_activity_rank[i] != null))
                {
                    nPageClone.SetActive(true);
                    OpenServicePage page = (nPageClone.instance as OpenServicePage);
                    page.SetInfo(openserviceResp.open_activity_rank[i].info.id, openserviceResp.open_activity_rank[i]);
                }
            }
        }

    }
    void SetToggleDesc()
    {
        // Runs only when each live tab has exactly two labels. Both labels of tab k get the
        // toggleDesc text of config row k; for example, labels 2 and 3 get row 1.
        if (toggleDesc.Count % 2 == 0 && toggleDesc.Count / 2 == basetoggle.Count)
        {
            int index = 0;
            for (int i = 0; i < toggleDesc.Count; i++)
            {
                toggleDesc[i].text = ostbl.data[index].toggleDesc;
                if ((i + 1) % 2 == 0)
                {
                    index++;
                }
            }
        }
    }
    /// <summary>
    /// Deselects every live tab.
    /// </summary>
    void SetToggleFalse()
    {
        for (int i = 0; i < basetoggle.Count; i++)
        {
            basetoggle[i].value = false;
        }
    }
}
