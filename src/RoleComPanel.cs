/*
 * Builds a six-tab panel and keeps the panel's side views in sync with the selected tab. The first
 * init clones one button per tab into a grid, with a matching ClonePrefab container under viewCon
 * that the button's UIToggledObjects switches on. It then gives each container a prefab path.
 * _FunPanel turns an outside function code into a selected tab, shows or hides tabs by unlock
 * checks, and records the initial tab. _RefreshPanel replays that tab through RestClone. RestClone
 * decides whether the shared role-view clone stays visible and clears daily red points.
 * HideOtherView keeps the four side clones mutually exclusive.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using PrireLin.Managers;

public class RoleComPanel : Panel
{
    /// <summary>
    /// Index of the tab last resolved by RestClone. It stays 0 until a tab is chosen.
    /// </summary>
    public int OpenIndex
    {
        get
        {
            return mOpenIndex;
        }
    }
    public GameObject btnTmplet;
    public UIGrid btnGrid;
    public GameObject viewCon;
    public GameObject cloneTmplet;

    public ClonePrefab nRoleViewClone;
    public ClonePrefab nQuickShopClone;
    public ClonePrefab nNpcQuickShopClone;
    public ClonePrefab nHeadImageClone;

    /// <summary>
    /// btnNameList and btnViewPathList are parallel: entry i labels tab i and gives the prefab path
    /// its container loads. RestClone and _LoadPrefab also address entries 3, 4 and 5 directly, so
    /// order matters.
    /// </summary>
    private string[] btnNameList = new string[] { "角色", "强化套装", "背包", "爵位", "强化", "转生" };
    private string[] btnViewPathList = new string[] { "UI/Prefab/Role/RolePropertyView", "UI/Prefab/Role/StrengthSuitView", "UI/Prefab/BackPack/BackPackClonePanel", "UI/Prefab/BackPack/DukeView", "UI/Prefab/BackPack/NewStrengthView", "UI/Prefab/BackPack/ReincarnationView" };
    /// <summary>
    /// These three lists are appended together in _LoadOnePrefab, so index i in each refers to the
    /// same tab.
    /// </summary>
    List<UIButton> btnList = new List<UIButton>();
    List<GameObject> viewList = new List<GameObject>();
    List<ClonePrefab> cloneList = new List<ClonePrefab>();
    int mOpenIndex = 0;
    /// <summary>
    /// -1 means no tab has been requested yet. Otherwise it holds a mapped tab index set by
    /// _SetInitOpenIndex, which can lie past the last tab.
    /// </summary>
    int mInitOpenIndex = -1;
    

    void _LoadOnePrefab(string name, int index)
    {
        // Creates one tab button and its view container, and wires the click and toggle behaviour
        // between them.
        GameObject go = NGUITools.AddChild(btnGrid.gameObject, btnTmplet);
        // Each button is named index × 10 (tab 2 becomes "20"). The fifth label is renamed "05",
        // which by string order falls between "0" and "10".
        go.name = (index * 10).ToString();
        if (name == btnNameList[4])
        {
            go.name = "05";
        }
        go.GetComponent<UIButton>().SetButtonLabel(name);
        go.SetActive(true);
        // Clicks go to RestClone, which finds the tab by comparing the clicked object with each
        // stored button.
        UIEventListener.Get(go).onClick = RestClone;

        btnList.Add(go.GetComponent<UIButton>());

        GameObject clonego = NGUITools.AddChild(this.viewCon, this.cloneTmplet);
        ClonePrefab cp = clonego.GetComponent<ClonePrefab>();
        clonego.SetActive(true);

        viewList.Add(clonego);
        cloneList.Add(cp);
        // Toggling this button activates its container, so the view switch itself comes from the
        // toggle rather than from RestClone.
        go.GetComponent<UIToggledObjects>().activate.Add(clonego);
    }

    /// <summary>
    /// The template is enabled while copying so the copies start active, then disabled so the
    /// template itself is not shown.
    /// </summary>
    void _LoadPrefab()
    {
        //预先创建展示预设界面
        btnTmplet.SetActive(true);
        for (int i = 0; i < btnNameList.Length; i++)
        {
            _LoadOnePrefab(btnNameList[i], i);
        }
        btnTmplet.SetActive(false);
        btnGrid.Reposition();

        nRoleViewClone.SetActive(true);

        //把克隆项的信息设置进去，其中也会克隆出实体预设
        for (int i = 0; i < cloneList.Count; i++)
        {
            // Paths are assigned by index only after every container exists, so cloneList[i] gets
            // btnViewPathList[i].
            cloneList[i].SetTypePath(btnViewPathList[i]);
        }
        this.cloneTmplet.SetActive(false);

        //初始化红点
        RedPointManager.instance.bindView("ROLE_DUKE", btnList[3].hint);
        // Red points are bound to tabs 3 and 4 by position. Reordering btnNameList would move them
        // to other tabs.
        RedPointManager.instance.bindView("ROLE_STRENGTHEN", btnList[4].hint);
        EventManager.instance.DispatchEvent(EventManager.instance, "REFRESH_REDPOINT_DUKE");
    }

    protected override void _FirstInit()
    {
        _LoadPrefab();
    }

    protected override void _Init()
    {
        // Runs on every open and asks listeners to refresh backpack data.
        EventManager.instance.DispatchEvent(EventManager.instance, "BACKPACK_UPDATE");
    }

    protected override void _OnDisable()
    {
        // When the panel is disabled, the daily red point of the initially requested tab is
        // cleared.
        _OnClickDailyRedPoint(mInitOpenIndex);
    }

    /// <summary>
    /// A null or unknown object leaves nIndex at -1. In that case the role view is shown and the
    /// other three side clones are hidden, without changing mOpenIndex.
    /// </summary>
    private void RestClone(GameObject go)
    {
        int nIndex = -1;
        for (int i = 0, max = btnList.Count; i < max; ++i)
        {
            if (btnList[i].gameObject == go)
            {
                nIndex = i;
                break;
            }
        }

        nRoleViewClone.SetActive(true);
        if (nIndex != -1)
        {
            mOpenIndex = nIndex;
            // The tab is identified by its label text. Tabs labelled with names 3, 4 or 5 hide the
            // role view. Any other tab shows it and reloads container 0 with the extra true flag.
            if (btnList[nIndex].mLabel.text == btnNameList[3]
                || btnList[nIndex].mLabel.text == btnNameList[4]
                || btnList[nIndex].mLabel.text == btnNameList[5]
                )
            {
                nRoleViewClone.SetActive(false);
            }
            else
            {
                nRoleViewClone.SetActive(true);
                cloneList[0].SetTypePath(btnViewPathList[0], true);
            }

            // Both the initially requested tab and the clicked tab have their daily red points
            // cleared. Out-of-range indices are ignored by _OnClickDailyRedPoint.
            _OnClickDailyRedPoint(mInitOpenIndex);
            _OnClickDailyRedPoint(nIndex);
        }

        // These three side clones are hidden on every call, whichever tab was chosen.
        nQuickShopClone.SetActive(false);
        nNpcQuickShopClone.SetActive(false);
        nHeadImageClone.SetActive(false);
    }

    public override void _RefreshPanel()
    {
        // A missing request, or a mapped index past the last container (for example code 23 maps
        // to 21), falls back to RestClone(null).
        if (mInitOpenIndex == -1 || mInitOpenIndex >= cloneList.Count)
        {
            RestClone(null);
        }
        else
        {
            RestClone(btnList[mInitOpenIndex].gameObject);
        }
    }

    void _OnClickDailyRedPoint(int index)
    {
        // Guards the index range and a missing hint, so -1 or a mapped out-of-range index does
        // nothing.
        if (index >= 0 && index < btnList.Count && null != btnList[index].hint)
        {
            RedPointManager.instance.OnClickDailyRedPoint(btnList[index].hint.id);
        }
    }

    void HideOrShowTab(int tab, bool isShow)
    {
        // Shows or hides the tab button only. The caller repositions the grid afterwards.
        if (btnList.Count < tab) return;
        btnList[tab].gameObject.SetActive(isShow);
    }

    public void RefreshDukeRedPiont(bool isShow)
    {
        // Shows or hides the hint on tab 3, which needs at least four tabs.
        if (btnList.Count < 4) return;
        btnList[3].buttonHint.SetActive(isShow);
    }

    public override void _FunPanel(string funType)
    {
        // funType must be a decimal integer, because int.Parse throws otherwise.
        int nFunType = int.Parse(funType);
        if (nFunType < this.btnList.Count)
        {
            //不知道为什么要减2，总数比客户端显示数大2
            
            int index = nFunType < 4 ? nFunType : nFunType - 2;

            // Codes 0–3 select the tab with the same index, while codes 4 and 5 select tabs 2 and
            // 3. For example, code 5 turns on button 3.
            btnList[index].GetComponent<UIToggle>().value = true;

            // The branches below test the raw code, not the mapped index.
            if (nFunType == 0)  //角色
            {
                EventManager.instance.DispatchEvent(PlayerManager.instance, "ROLE_PROPERTY");
                nRoleViewClone.SetActive(true);
                cloneList[0].SetTypePath(btnViewPathList[0], true);
            }
            else if (nFunType == 3 || nFunType == 5 || nFunType == 6)
            {
                nRoleViewClone.SetActive(false);
            }
            else if (nFunType == 4)
            {
                nRoleViewClone.SetActive(true);
            }
        }
        else if (nFunType == 23)
        {
            // Code 23 selects tab 2, forces its container active, and asks the loaded instance to
            // switch to VIP storage. The cast throws if the instance is some other type, and a
            // null instance is skipped.
            btnList[2].GetComponent<UIToggle>().value = true;
            viewList[2].SetActive(true);
            BackPackPanel bpp = (BackPackPanel)(viewList[2].GetComponent<ClonePrefab>().instance);
            if(bpp != null)
                bpp.GoToVipStorage();
        }
        else if (nFunType == 6) //爵位
        {
            // Reached only when the code is not below the tab count. The tab is toggled on and
            // then routed through RestClone as if clicked.
            btnList[3].GetComponent<UIToggle>().value = true;
            RestClone(btnList[3].gameObject);
        }
        else if (nFunType == 7) //强化
        {
            btnList[4].GetComponent<UIToggle>().value = true;
            RestClone(btnList[4].gameObject);
        }

        // Tab visibility follows PlayerManager unlock checks, and tabs 1 and 4 share one check.
        // The grid is repositioned so hidden tabs leave no gaps.
        HideOrShowTab(3, ManagerTemplate<PlayerManager>.instance.isOpenUI(96));
        HideOrShowTab(1, ManagerTemplate<PlayerManager>.instance.isOpenUI(106));
        HideOrShowTab(4, ManagerTemplate<PlayerManager>.instance.isOpenUI(106));
        HideOrShowTab(5, ManagerTemplate<PlayerManager>.instance.isOpenUI(116));
        btnGrid.Reposition();

        // Recorded after visibility is set, because _SetInitOpenIndex may search the active
        // buttons.
        _SetInitOpenIndex(nFunType);
    }

    void _SetInitOpenIndex(int index)
    {
        // Applies the same minus-2 mapping as _FunPanel. When the result is 0 or less, the index
        // of the first active, toggled-on button is used instead. For example, code 0 with tab 2
        // currently on gives 2. If none is found, the mapped value stays.
        mInitOpenIndex = index < 4 ? index : index - 2;

        if(mInitOpenIndex <= 0)
        {
            int result = btnList.FindIndex(it => { 
                bool isTrue = true;
                return it.gameObject.activeInHierarchy && it.GetComponent<UIToggle>().value == isTrue;
            });

            if (result >= 0)
                mInitOpenIndex = result;
        }
    }

    public void Close()
    {
        // Closes this panel through UIManager with the true flag.
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }

    public void HideOtherView(ClonePrefab v)
    {
        // Hides every side clone except v, then shows v. v must be non-null.
        if (v != nRoleViewClone) nRoleViewClone.SetActive(false);
        if (v != nNpcQuickShopClone) nNpcQuickShopClone.SetActive(false);
        if (v != nQuickShopClone) nQuickShopClone.SetActive(false);
        if (v != nHeadImageClone) nHeadImageClone.SetActive(false);
        v.SetActive(true);
    }
}
