/*
 * Drives the achievement window. It has a menu of badge entries, an achievement overview entry,
 * and achievement type and subtype entries. It also has three content views (briefs, achievement
 * list, title/badge) that are shown one at a time over a shared background. _Init builds the menus
 * once, and each entry carries a MenuData whose extraData is a (type, subtype) pair. _menuToggles
 * keeps each entry's data beside its toggle so _FocusOnMenu can highlight the matching entries.
 * Clicks go through _OnClickMenu to the view-switching methods, and _FunPanel lets other panels
 * open the window on a given achievement or title through a "menuType#id" string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;
using PrireLin.Managers;

public class AchievementPanel:Panel
{
	/// <summary>
	/// Payload attached to each menu entry. Every entry built here stores a KeyValuePair&lt;int,
	/// int&gt; of (type, subtype) in extraData, and the click and focus code cast it back without
	/// checking.
	/// </summary>
	public struct MenuData
	{
	    public AchievementPanel.MenuType menuType;
	    public object extraData;
	}
	/// <summary>
	/// These numbers are what the "menuType#id" strings parsed by _FunPanel carry, so 3 selects the
	/// achievement branch and 1 the title branch.
	/// </summary>
	public enum MenuType
    {
        Title = 1,
        Achievement = 3
    }
	
	public UIScrollToggle menuRoot{get{return _menuRoot;}private set{_menuRoot = value;}}
	public UITable uiTable{get{return _uiTable;}private set{_uiTable = value;}}
	public UISprite commonBg { get { return _commonBg; } private set { _commonBg = value; } }

	private UIScrollToggle _menuRoot;
	private UITable _uiTable;
	private UISprite _commonBg;

	private TitleAndBadgeView _titleAndBadgeView;
	private AchievementBriefsView _briefsView;
	/// <summary>
	/// Looks up the briefs child by name if _Awake has not already cached it.
	/// </summary>
	public AchievementBriefsView briefsView
	{
		get
		{
			if(null == _briefsView)
			{
				_briefsView = UIUtil.GetChildByName<AchievementBriefsView>(gameObject,"achievementBriefsView");
			}
			return _briefsView;
		}
	}
	private AchievementListView _achievementListView;
	
	/// <summary>
	/// The most recently created top-level menu button. Subentries added by _AddMenu attach to it,
	/// and a non-null value tells _CreateMenus the menus are already built.
	/// </summary>
	private SortSubBT _curSortBt;
	/// <summary>
	/// Each menu entry's data paired with its toggle, in creation order; _FocusOnMenu scans the
	/// whole list.
	/// </summary>
	private List<KeyValuePair<MenuData, AchievementToggle>> _menuToggles = new List<KeyValuePair<MenuData, AchievementToggle>>();

	/// <summary>
	/// Parses an open argument such as "3#42". The part before '#' is the MenuType number and the
	/// part after is an achievement or title id, so this example goes to achievement 42. A string
	/// without '#' shows the default briefs page instead. Non-numeric parts make int.Parse throw.
	/// </summary>
	public override void _FunPanel(string funType)
	{
	    base._FunPanel(funType);
        string[] subs = funType.Split('#');
	    if (subs.Length < 2) {
	        Show();
	        return;
	    }
	    MenuType menuType = (MenuType)int.Parse(subs[0]);
	    int id = int.Parse(subs[1]);
	    _GoTo(menuType, id);
	}

    private void _GoTo(MenuType menuType, int id)
    {
        switch (menuType)
        {
            case MenuType.Title:
                _GoToTitleOrBadge(id);
                break;
            case MenuType.Achievement:
                _GoToAchievement(id);
                break;
        }
    }

    /// <summary>
    /// Looks up the achievement's type and subtype so the list opens on the section that contains
    /// it. An unknown id does nothing.
    /// </summary>
    private void _GoToAchievement(int id)
    {
        CfgAchievement cfg = ManagerTemplate<AchievementManager>.instance.GetAchievementInfo(id);
        if (null == cfg)
        {
            return;
        }
        _ShowAchievementList(cfg.type, cfg.subType, id);
    }

    /// <summary>
    /// An unknown title id does nothing. Otherwise the menu highlight is set first, then the title
    /// view is filled with that title's section and id.
    /// </summary>
    private void _GoToTitleOrBadge(int id)
    {
        Titlecfg cfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(id);
        if (null == cfg)
        {
            return;
        }
        _SetTitleMenuFocus(cfg.type, cfg.subType);
        _ShowTitleOrBadgeView(cfg.type, cfg.subType, id);
    }
    
    /// <summary>
    /// A subtype of 0 means the whole type, so the first configured subtype is used when the type
    /// has one. That sub-entry is then highlighted along with the type entry.
    /// </summary>
    private void _SetTitleMenuFocus(int type, int subtype = 0)
    {
        int cSubtype = subtype;
        if (0 == cSubtype && ManagerTemplate<DesignManager>.instance.typeSubtypesDict[type].Count > 0)
        {
            cSubtype = ManagerTemplate<DesignManager>.instance.typeSubtypesDict[type][0];
        }
        _FocusOnMenu(MenuType.Title, type, cSubtype);
    }

    /// <summary>
    /// Hides all three views first so _ShowBriefs does not take its already-visible early return.
    /// It then opens the briefs page with the overview entry focused.
    /// </summary>
    public void Show()
	{	
	    _InitViewsStatus();
		_ShowBriefs();
        _FocusOnMenu(MenuType.Achievement, 0, 0);
	}

    private void _InitViewsStatus()
    {
        _briefsView.gameObject.SetActive(false);
        _achievementListView.gameObject.SetActive(false);
        _titleAndBadgeView.gameObject.SetActive(false);
    }

	/// <summary>
	/// Click path for title entries: unpacks (type, subtype) from the entry's data, fills the view,
	/// then highlights the matching entries.
	/// </summary>
	private void _ShowTitleOrBadgeView(MenuData menuData)
	{
        KeyValuePair<int, int> data = (KeyValuePair<int, int>) menuData.extraData;
	    _ShowTitleOrBadgeView(data.Key, data.Value);
	    _SetTitleMenuFocus(data.Key, data.Value);
    }
	
	private void _ShowTitleOrBadgeView(int type, int subtype = 0, int id=0)
	{
        _PreShowTitleAndBadgeView();
        _titleAndBadgeView.UpdateContent(type, subtype, id);
	}

    /// <summary>
    /// Returns early when the title view is already visible, so switching between title subtypes
    /// only refreshes the content. Otherwise it hides the other two views and turns the shared
    /// background on.
    /// </summary>
    private void _PreShowTitleAndBadgeView()
    {
        if (_titleAndBadgeView.gameObject.activeSelf)
        {
            return;
        }
        
        _achievementListView.gameObject.SetActive(false);
        _titleAndBadgeView.gameObject.SetActive(true);
        _briefsView.gameObject.SetActive(false);
        if (!commonBg.gameObject.activeSelf)
        {
            commonBg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the overview briefs without the common background. If the briefs are already visible
    /// it returns before refreshing or refocusing.
    /// </summary>
    private void _ShowBriefs()
	{
	    if (_briefsView.gameObject.activeSelf)
	    {
	        return;
	    }

        _achievementListView.gameObject.SetActive(false);
        _titleAndBadgeView.gameObject.SetActive(false);
		_briefsView.gameObject.SetActive(true);
        if (commonBg.gameObject.activeSelf)
        {
            commonBg.gameObject.SetActive(false);
        }
        _briefsView.UpdateContent();
        _FocusOnMenu(MenuType.Achievement, 0, 0);
    }

    /// <summary>
    /// Has no early return, so the list is rebuilt on every call even when it is already visible.
    /// The id is passed to CreateContent together with the section.
    /// </summary>
    private void _ShowAchievementList(int type, int subType = 0, int id=0)
    {
        _briefsView.gameObject.SetActive(false);
        _titleAndBadgeView.gameObject.SetActive(false);
        _achievementListView.gameObject.SetActive(true);

        if (!commonBg.gameObject.activeSelf)
        {
            commonBg.gameObject.SetActive(true);
        }

        _SetAchievementMenuFocus(type, subType);
        _achievementListView.CreateContent(type, subType, id);
    }

    /// <summary>
    /// Same subtype-0 substitution as _SetTitleMenuFocus, but it reads the achievement type
    /// relations.
    /// </summary>
    private void _SetAchievementMenuFocus(int type, int subtype = 0)
    {
        int cSubtype = subtype;
        if (0 == cSubtype && ManagerTemplate<AchievementManager>.instance.achievementTypeRelations[type].Count > 0)
        {
            cSubtype = ManagerTemplate<AchievementManager>.instance.achievementTypeRelations[type][0];
        }
        _FocusOnMenu(MenuType.Achievement, type, cSubtype);
    }
    
    /// <summary>
    /// Caches the menu root, table, background and all three views by child name. Later methods use
    /// these fields directly.
    /// </summary>
    protected override void _Awake()
	{
	    base._Awake();
        menuRoot = UIUtil.GetChildByName<UIScrollToggle>(gameObject, "menuRoot");
		uiTable = UIUtil.GetChildByName<UITable>(gameObject, "UITable");
	    commonBg = UIUtil.GetChildByName<UISprite>(gameObject, "commonBg");
        _briefsView = UIUtil.GetChildByName<AchievementBriefsView>(gameObject, "achievementBriefsView");
	    _achievementListView = UIUtil.GetChildByName<AchievementListView>(gameObject, "achievementListView");
        _titleAndBadgeView = UIUtil.GetChildByName<TitleAndBadgeView>(gameObject, "titleAndBadgeView");
    }

	protected override void _Init ()
	{
		base._Init ();
		_CreateMenus();
	}

    /// <summary>
    /// Flushes the design manager's pending new-badge state whenever the panel is disabled.
    /// </summary>
    protected override void _OnDisable()
    {
        ManagerTemplate<DesignManager>.instance.FlushDirtyNewBadges();
    }

    /// <summary>
    /// Shows and refreshes the briefs view without touching the other views or the background.
    /// </summary>
    private void _ShowAchievementPanel()
    {
        _briefsView.gameObject.SetActive(true);
        _briefsView.UpdateContent();
    }

    #region 菜单按钮
    /// <summary>
    /// Builds the menus only while _curSortBt is null. The first top-level entry sets it, so later
    /// _Init calls skip rebuilding. Title entries are added before achievement entries.
    /// </summary>
    private void _CreateMenus()
    {
        if (null == _curSortBt)
        {
            _menuToggles = new List<KeyValuePair<MenuData, AchievementToggle>>();
            _CreateTitleMenu(2);
            _CreateAchievementMenu();
        }
    }

    /// <summary>
    /// Adds one top-level entry for titleType with subtype 0, then one subentry per configured
    /// subtype, and binds each to its red-point node. The label is chosen by titleType, and any
    /// value other than 1 or 2 leaves it empty.
    /// </summary>
    private void _CreateTitleMenu(int titleType)
    {
        string title = string.Empty;
        switch (titleType)
        {
            case 2:
                title = "徽章";
                break;
            case 1:
                title = "称号";
                break;
        }
        GameObject go = _AddMenu(new MenuData()
        {
            menuType = MenuType.Title,
            extraData = new KeyValuePair<int, int>(titleType, 0)
        }, title);
        ManagerTemplate<RedPointManager>.instance.bindView(ManagerTemplate<DesignManager>.instance.GetRedPointNodeName(titleType), go.GetComponent<UIButton>().hint);

        List<int> subtypes = ManagerTemplate<DesignManager>.instance.typeSubtypesDict[titleType];
        foreach (int subtype in subtypes)
        {
            GameObject subMenu = _AddMenu(new MenuData()
            {
                menuType = MenuType.Title,
                extraData = new KeyValuePair<int, int>(titleType, subtype)
            }, ManagerTemplate<AchievementManager>.instance.GetAchievementSubtypeInfo(subtype).name, true);
            ManagerTemplate<RedPointManager>.instance.bindView(ManagerTemplate<DesignManager>.instance.GetRedPointNodeName(titleType, subtype), subMenu.GetComponent<UIButton>().hint);
        }
    }

    /// <summary>
    /// First adds the overview entry with type 0, which _OnClickAchievementMenu treats as the
    /// briefs page. Then, for each configured achievement type, it adds a top-level entry (type, 0)
    /// with an icon, followed by its subtype entries, and binds each to its red-point node.
    /// </summary>
    private void _CreateAchievementMenu()
    {
        //概览按钮
        _AddMenu(new MenuData()
        {
            menuType = MenuType.Achievement,
            extraData = new KeyValuePair<int, int>(0,0)
        },
            "成就总览");

        //成就的分类以及子分类
        List<int> subtypeIds = null;
        foreach (CfgAchievementTypeInfo typeInfo in ManagerTemplate<AchievementManager>.instance.achievementTypeConfigs)
        {
            subtypeIds = ManagerTemplate<AchievementManager>.instance.achievementTypeRelations[typeInfo.type];
            //可点击的分类按钮
            KeyValuePair<int,int> typeData = new KeyValuePair<int, int>(typeInfo.type,0);
            GameObject typeMenu = _AddMenu(new MenuData()
            {
                menuType = MenuType.Achievement, 
                extraData = typeData
            }, typeInfo.name, false, typeInfo.icon);
            string rConfineName = ManagerTemplate<AchievementManager>.instance.GetRedPointRootName(typeInfo.type);
            ManagerTemplate<RedPointManager>.instance.bindView(rConfineName, typeMenu.GetComponent<UIButton>().hint);
            //子分类
            GameObject subMenu = null;
            string rSubConfineName=null;
            foreach (int subtype in subtypeIds)
            {
                subMenu = _AddMenu(new MenuData()
                {
                    menuType = MenuType.Achievement,
                    extraData = new KeyValuePair<int, int>(typeInfo.type, subtype)
                }, 
                ManagerTemplate<AchievementManager>.instance.GetAchievementSubtypeInfo(subtype).name, 
                true);
                rSubConfineName = ManagerTemplate<AchievementManager>.instance.GetRedPointRootName(typeInfo.type, subtype);
                ManagerTemplate<RedPointManager>.instance.bindView(rSubConfineName, subMenu.GetComponent<UIButton>().hint);
            }
        }
    }

    /// <summary>
    /// A top-level entry is created on menuRoot with the click callback and becomes _curSortBt. A
    /// subentry is added to whatever _curSortBt currently is, so each parent must be added before
    /// its children. Every entry is recorded in _menuToggles.
    /// </summary>
    private GameObject _AddMenu(MenuData data, string title = "", bool isSub = false, string iconName="")
    {
        GameObject target = null;
        if (isSub)
        {
            target = _curSortBt.AddSubBt(title, data);
        }
        else
        {
            target = menuRoot.CreateSortSubBT(title, data, _OnClickMenu, iconName).gameObject;
            _curSortBt = target.GetComponent<SortSubBT>();
        }
        AchievementToggle toggle = target.GetComponent<AchievementToggle>();
        _menuToggles.Add(new KeyValuePair<MenuData, AchievementToggle>(data, toggle));
        return target;
    }

    /// <summary>
    /// Receives the MenuData stored on the clicked entry and routes it by menuType.
    /// </summary>
    public void _OnClickMenu(object data)
	{
	    MenuData menuData = (MenuData) data;
	    switch (menuData.menuType)
	    {
            case MenuType.Title:
                _ShowTitleOrBadgeView(menuData);
                break;
            case MenuType.Achievement:
	            _OnClickAchievementMenu(menuData);
	            break;
	    }
	}

    /// <summary>
    /// Type 0 marks the overview entry and shows the briefs; any other type opens the list for
    /// (type, subtype).
    /// </summary>
    private void _OnClickAchievementMenu(MenuData data)
    {
        KeyValuePair<int, int> type = (KeyValuePair<int, int>) data.extraData;
        if (0 == type.Key)
        {
            _ShowBriefs();
        }
        else
        {
            _ShowAchievementList(type.Key, type.Value);
        }
    }

    /// <summary>
    /// An entry is focused when menuType and type match and its subtype equals the requested one or
    /// is 0, so a parent type stays lit with its child. For example, focusing (Achievement, 5, 2)
    /// lights (5, 0) and (5, 2) but not (5, 3) or the overview (0, 0). Every other entry is
    /// deactivated.
    /// </summary>
    private void _FocusOnMenu(MenuType menuType, int type, int subtype)
    {
        _menuToggles.ForEach(e =>
        {
            MenuData data = e.Key;
            KeyValuePair<int, int> id = (KeyValuePair<int, int>) data.extraData;
            if (menuType == data.menuType  && id.Key == type &&
                (id.Value == subtype || 0 == id.Value))
            {
                _FocusOnMenu(e.Value);
            }
            else {
                _FocusOnMenu(e.Value, false);
            }
        });
    }

    /// <summary>
    /// Skips null toggles, which come from entries whose object has no AchievementToggle.
    /// </summary>
    private void _FocusOnMenu(AchievementToggle bt, bool isFocus = true)
    {
        if (null == bt)
        {
            return;
        }
        bt.Activate(isFocus);
    }
    #endregion

}
