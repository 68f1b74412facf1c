/*
 * Drives a tabbed dungeon menu in which three lists are read by the same position: the toggle
 * buttons, their content panels, and the private table of prefab paths, UI ids and red-point keys.
 * _FirstInit binds red points for tabs whose UI is open, hooks every toggle to OnToggleChange and
 * queues each content prefab to load into its panel. _FunPanel turns a 1-based tab string into an
 * index, refreshes red points and calls OpenPanel, falling back to the first owned tab when the
 * requested one is not owned. OpenPanel selects one tab and hides buttons the player cannot use.
 * _OnDisable hides all content and re-shows MainPlane.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 副本根目录
/// </summary>
public class FloorPanel : Panel
{
    public GameObject MainPlane;//主界面

    public List<UIToggle> nToggleBT = new List<UIToggle>();//Toggle

    public List<GameObject> nTogglePlane = new List<GameObject>();//Toggle对应的面板

    public UIGrid btnGrid;

    /// <summary>
    /// Row i describes toggle i and panel i, so this table, nToggleBT and nTogglePlane must stay in
    /// the same order and be long enough for the loops below.
    /// </summary>
    private List<FloorPanelData> _floorPanelDatas = new List<FloorPanelData>()
    {
        new FloorPanelData{ Name="个人副本", View= "UI/Prefab/Dungeons/PersonalDungeon/PersonalDungeonPanel", mUIId= 117, RedPoint="FB_SINGLE_DUNGEON"},            
        new FloorPanelData{ Name="VIP副本", View="UI/Prefab/Dungeons/VipDungeon/VipDungeonPanel", mUIId= 115, RedPoint="FB_VIP_DUNGEON"},
        new FloorPanelData{ Name="剧情副本", View="UI/Prefab/Dungeons/FloorItem/DramaDungeonPanel", mUIId= 7, RedPoint="FB_DRAMA_DUNGEON"},
        new FloorPanelData{ Name="宝藏密境", View= "UI/Prefab/Dungeons/FloorItem/ForbiddenPanel", mUIId= 19, RedPoint="FB_JING_DI"},    
        new FloorPanelData{ Name="经验副本", View= "UI/Prefab/Dungeons/FloorItem/NuggetsPanel", mUIId= 89, RedPoint="GUILD_NUGGEST"},
        new FloorPanelData{ Name="传奇挑战", View= "UI/Prefab/Dungeons/FloorItem/BossHomePanel", mUIId= 87, RedPoint="FB_BOSS_HOME"},
        new FloorPanelData{ Name="组队副本", View= "UI/Prefab/Dungeons/FloorItem/DungeonTeamPanel", mUIId= 83, RedPoint="FB_TEAM_DUNGEON"}, 
        new FloorPanelData{ Name="黄金矿工", View= "UI/Prefab/Dungeons/FloorItem/GoldDiggerPanel", mUIId= 85, RedPoint="GOLD_DIGGER"},
    };

    /// <summary>
    /// Runs after OpenPanel has set each button's visibility, and can only turn buttons off, so a
    /// hidden entry stays hidden even when its UI is open.
    /// </summary>
    private void ShieldHandle()
    {
        for (int i = 0; i < _floorPanelDatas.Count; i++)
        {
            if (isHiddenFm(_floorPanelDatas[i].mUIId))
            {
                nToggleBT[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only the entries with mUIId 85 or 7 are hidden, which are rows 8 and 3 of the table.
    /// _FunPanel's fallback search also skips them.
    /// </summary>
    private bool isHiddenFm(int fmId)
    {
        if (fmId == 85 || fmId == 7)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Holds the funType string from the last _FunPanel call, after any remapping to "7".
    /// </summary>
    public string nLastDungeonData = string.Empty; //最近一次进入的副本Index

    /// <summary>
    /// Stays true until the first OpenPanel call. Until then IsCanOpen does nothing.
    /// </summary>
    private bool nIsFirst = true;

    /// <summary>
    /// The loop bounds come from nToggleBT.Count, but each pass also indexes _floorPanelDatas by
    /// the same i. A toggle list longer than the table would throw.
    /// </summary>
    protected override void _FirstInit()
    {
        this.btnGrid.Reposition();
        for (int i = 0; i < nToggleBT.Count; i++)
        {
            if (ManagerTemplate<PlayerManager>.instance.isOpenUI(_floorPanelDatas[i].mUIId))
            {
                ManagerTemplate<RedPointManager>.instance.bindView(_floorPanelDatas[i].RedPoint, nToggleBT[i].GetComponent<UIButton>().hint);
            }
        }

        for (int i = 0; i < nToggleBT.Count; i++)
        {
            EventDelegate.Add(nToggleBT[i].onChange, OnToggleChange);
        }

        // The delay is set before any prefab is queued, so it applies to every load added below.
        LoadPrefabQueue.Instance().SetDelayFrame(1);
        for (int i = 0; i < nTogglePlane.Count; i++)
        {
            GameObject go = nTogglePlane[i];
            LoadPrefabQueue.Instance().AddLoadPrefab(go, _floorPanelDatas[i].View, Vector3.zero, true);
        }
    }

    /// <summary>
    /// Runs on any toggle change and makes each panel's visibility match its toggle, so only the
    /// selected tab's content is shown.
    /// </summary>
    private void OnToggleChange()
    {
        for (int i = 0; i < nToggleBT.Count; i++)
        {
            nTogglePlane[i].SetActive(nToggleBT[i].value);
        }
    }

    /// <summary>
    /// For example, OpenPanel(2) turns on only toggle 2 and panel 2. Each button is then shown only
    /// if its UI is open for the player. ShieldHandle must run after this loop, because the loop
    /// would otherwise switch the hidden buttons back on.
    /// </summary>
    public void OpenPanel(int index)
    {
        nIsFirst = false;
        for (int i = 0; i < nToggleBT.Count; i++)
        {
            nToggleBT[i].value = i == index;
            nTogglePlane[i].SetActive(i == index);
            nToggleBT[i].gameObject.SetActive(ManagerTemplate<PlayerManager>.instance.isOpenUI(_floorPanelDatas[i].mUIId));
        }
        ShieldHandle();
        // Hidden buttons are switched off above, so the grid is re-laid out in name order to
        // arrange only the remaining ones.
        btnGrid.sorting = UIGrid.Sorting.Alphabetic;
        btnGrid.Reposition();
    }

    /// <summary>
    /// Returns null when no child of the panel has a T component.
    /// </summary>
    private T GetTogglePlaneComponentInChildren<T>(int iIndex) where T : MonoBehaviour
    {
        T controller = nTogglePlane[iIndex].GetComponentInChildren<T>();
        return controller;
    }

    /// <summary>
    /// Looks in panel 2 first. Only if that has no DungeonTeamPanel does it scan the other panels
    /// in order, stopping at the first match.
    /// </summary>
    public void ShowBeginTeam()
    {
        DungeonTeamPanel beginTeam = null;
        beginTeam = GetTogglePlaneComponentInChildren<DungeonTeamPanel>(2);
        if (beginTeam == null)
        {
            for (int i = 0; i < nTogglePlane.Count; i++)
            {
                if (i == 2)
                    continue;

                beginTeam = GetTogglePlaneComponentInChildren<DungeonTeamPanel>(i);
                if (beginTeam != null)
                {
                    break;
                }
            }
        }
    }

    public override void _FunPanel(string funType)
    {
        // Clears the menu's own red point, then refreshes the red points of its sub-features,
        // before any tab is chosen.
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("FB_FLOOR_PANEL", 0);
        ForbiddenAreaLogic.ShowHongDianBoss();
        ManagerTemplate<GuildManager>.instance.UpdateShineFor_Nuggest();
        TeamDungeonLogic.ShowTeamDungeonRedPoint();

        // Any funType with an underscore, e.g. "team_5", is treated the same as "team" and maps to
        // "7".
        string[] temp = funType.Split('_');

        // Any underscore gives more than one piece. For example, "team_5" splits into 2 parts and
        // becomes "7".
        if (temp.Length > 1)
        {
            funType = "7";
        }
        if (funType == "team")
        {
            funType = "7";
        }

        nLastDungeonData = funType;
        // The string is 1-based: "3" gives index 2 and "0" is clamped to 0. Any other non-numeric
        // string makes int.Parse throw.
        int iIndex = int.Parse(funType) - 1;
        iIndex = iIndex >= 0 ? iIndex : 0;
        
        // When the requested tab is not owned, the first owned entry that is not hidden is opened.
        // If none is owned, nothing is opened. An index past the table's end skips this check and
        // goes to OpenPanel as it is.
        if (iIndex < _floorPanelDatas.Count && !ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(_floorPanelDatas[iIndex].mUIId))
        {
            for (int i = 0; i < _floorPanelDatas.Count; i++)
            {
                int tempFun = _floorPanelDatas[i].mUIId;
                if (isHiddenFm(tempFun))
                {
                    continue;
                }

                if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(tempFun))
                {
                    OpenPanel(i);
                    break;
                }
            }
        }
        else
            OpenPanel(iIndex);
        // Applies only to tabs after the third. tempIndex equals iIndex - 3, so "5" gives 1. The
        // first button that is active in the hierarchy is then also toggled on.
        if (iIndex>2)
        {
            int tempIndex = int.Parse(funType)-4;
            if(tempIndex<btnList.Count)
                btnList[tempIndex].GetComponent<UIToggle>().value = true;

            for (int i = 0; i < btnList.Count; i++)
            {
                if (btnList[i].gameObject.activeInHierarchy)
                {
                    btnList[i].GetComponent<UIToggle>().value = true;
                    break;
                }
            }
            
            btnGrid.Reposition();
        }
    }

    /// <summary>
    /// Re-opens whichever tab is toggled on, so button visibility is checked again against the
    /// player's open UIs.
    /// </summary>
    public void IsCanOpen()
    {
        if (nIsFirst)
            return;

        for (int i = 0; i < nToggleBT.Count; i++)
        {
            if (nToggleBT[i].value)
            {
                OpenPanel(i);
                break;
            }
        }
    }

    List<UIButton> btnList = new List<UIButton>();

    /// <summary>
    /// Each entry is null-checked before use, since serialized references to destroyed objects
    /// compare equal to null.
    /// </summary>
    protected override void _OnDisable()
    {
        if (nTogglePlane != null)
        {
            for (int i = 0; i < nTogglePlane.Count; i++)
            {
                if (nTogglePlane[i] != null)
                {
                    nTogglePlane[i].SetActive(false);
                }
            }
        }

        if (MainPlane != null)
        {
            MainPlane.SetActive(true);
        }

    }
}
