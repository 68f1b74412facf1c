/*
 * Map navigation panel that shows the current map with any guided path, a title with the map and
 * line, and a menu of the scene's NPCs, monsters and transfer points whose entries carry a target
 * position. _RefreshPanel drives the rebuild and relies on MapNavigateMediator answering
 * REFRESH_PANEL by calling ShowMapPathway with the stored pathway. The menu builders share the
 * subMenus field: each new top-level entry replaces it and later child entries go under it, so
 * they must run in order. Buttons open the world map, the social panel or a toggled list of map
 * lines.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using System;
using PrireLin.Managers;

public class MapNavigatePanel : Panel
{
    public MyPlaceMap CurrentMap;
    public UIButton btnClose;
    public UIButton btnChangeLine;
    public UIButton btnWorldMap;

    public UIButton btnFriend;
    /// <summary>
    /// 左侧菜单
    /// </summary>
    public UIScrollToggle topMenus;

    /// <summary>
    /// 左侧NPC下子菜单
    /// </summary>
    public SortSubBT subMenus;  

    public MapInfoContainer NaviInfo;

    public MapLineListView LinesListView;

    public MenuContainer NaviMenu;

    public UILabel mapName;

    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnChangeLine).onClick = OnClickbtnChangeLine;
        Pool.GetComponent<UIEventListener>(btnWorldMap).onClick = OnClickbtnWorldMap;
        Pool.GetComponent<UIEventListener>(btnFriend).onClick = OnClickbtnFriend;
    }

    void OnClickbtnWorldMap(GameObject go)
    {
        // The CloseParam names this panel's prefab path and is handed to UIManager along with the
        // world map panel.
        CloseParam cmActiveParam = new CloseParam();
        cmActiveParam.name = "UI/Prefab/MapNavi/MapNaviPanel";

        ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.WORLD_MAP, true, string.Empty, 0, cmActiveParam, 100, false);
    }

    private void OnClickbtnFriend(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Social/SocialPanel", true, "4", 0, null, 100, false);
    }


    private void OnClickbtnChangeLine(GameObject go)
    {
        // Does nothing unless the line list view, DungeonsManager.mOLIR and a non-zero map line
        // number are all present.
        if (LinesListView == null)
        {
            return;
        }
        if (ManagerTemplate<DungeonsManager>.instance.mOLIR == null)
        {
            return;
        }
        if (TownModule.GetMapLineName() == 0)
        {
            return;
        }
        // A second click hides an open list and returns without refilling it.
        if (LinesListView.gameObject.activeInHierarchy)
        {
            LinesListView.gameObject.SetActive(false);
            return;
        }
        if (!LinesListView.gameObject.activeInHierarchy)
        {
            LinesListView.gameObject.SetActive(true);
        }

        string funType = string.Empty;
        string param = string.Empty;
        ManagerTemplate<DungeonsManager>.instance.GetUIFunType((int)MapSceneManager.curMapID, out funType, out param);
        // The chapter is the text before the first '#': param "3#x" gives "3", passed as 3 to
        // getOutdoorLine; a param without '#' is used whole, and text that is not an integer makes
        // Int32.Parse throw FormatException after the list has already been shown.
        string chapter = param.Split('#')[0];
        DaltaVo.LogError(param + "  chapter    " + chapter);
        LinesListView.FillLinesList(ManagerTemplate<DungeonsManager>.instance.getOutdoorLine(Int32.Parse(chapter)));
    }

    private void _close()
    {
        // The mediator treats SHOW_PANEL as a toggle, so sending it while the panel is shown
        // closes it.
        Facade.Instance.SendNotification(MapNavigateNotes.MAPNANI_SHOW_PANEL);
    }

    protected override void _Init()
    {
    }

    public override void _RefreshPanel()
    {
        // Order matters: the plain InitMap is followed by REFRESH_PANEL, whose handler in
        // MapNavigateMediator calls ShowMapPathway and redraws the map with the stored pathway if
        // it finds this panel.
        CurrentMap.InitMap();
        Facade.Instance.SendNotification(MapNavigateNotes.MAPNANI_REFRESH_PANEL);
        _BuildMapInfoMenus();
        // A line number of 2 gives "(2线)" after the map name; zero or negative numbers add
        // nothing.
        string lineNo = TownModule.GetMapLineName() <= 0 ? string.Empty : "(" + TownModule.GetMapLineName() + "线)";
        mapName.text = "当前地图：" + ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneName + lineNo;
    }
    
    public void ShowMapPathway(SimpleAI.Steering.PolylinePathway pathway)
    {
        CurrentMap.InitMap(pathway);
    }

    public void ClearLastPath()
    {
        CurrentMap.ClearLastPath();
    }

    /// <summary>
    /// 创建地图目录菜单
    /// </summary>
    private void _BuildMapInfoMenus()
    {
        // NPC entries come first because _BuildNpcMenus creates the first header; the monster and
        // transfer builders each start a new header through CreateMenu, which swaps subMenus
        // before their children are added.
        long CurMapId = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId;
        _BuildNpcMenus(CurMapId);
        _BuildMonMenus(CurMapId);
        _BuildTransferMenus();
    }
    /// <summary>
    /// 创建地图目录菜单  场景NPC
    /// </summary>
    /// <param name="curMapId"></param>
    private void _BuildNpcMenus(long curMapId)
    {
        // Creates the NPC header and makes it the current subMenus; each NPC becomes a child whose
        // target is the NPC's position and whose NPCID is used for NPC guidance.
        subMenus = topMenus.CreateSortSubBT("NPC", null);
        var npcList = ManagerTemplate<MapSceneManager>.instance.getSceneNPClist(curMapId);
        MapSceneManager.NPCMapInfo npcinfo = null;
        for (int i = 0; i < npcList.Count; i++)
        {
            npcinfo = npcList[i];
            GameObject go = subMenus.AddSubBt(npcinfo.cfg.npcName, null, 60f);
            MapMenuUnit unit = Pool.GetComponent<MapMenuUnit>(go);
            unit.targetNode.x = npcinfo.position.pos.x;
            unit.targetNode.y = npcinfo.position.pos.y;
            unit.NPCID = npcinfo.cfg.npcDocId;
            unit.unitType = MapMenuUnit.UnitType.NPC;
        }        
    }

    /// <summary>
    /// 创建地图目录菜单   场景怪物
    /// </summary>
    /// <param name="curMapId"></param>
    private void _BuildMonMenus(long curMapId)
    {
        CreateMenu(OTManager.instance.GetOT("MAPNAVI_TITLE_1"), null);
        var monList = ManagerTemplate<MapSceneManager>.instance.getSceneMonList(curMapId);
        Config.MonData mondata = null;
        for (int i = 0; i < monList.Count; i++)
        {
            mondata = monList[i];
            // Only monsters with showMinimap equal to 1 get an entry; the header is created even
            // if none qualify.
            if (mondata.showMinimap == 1)
            {
                GameObject go = CreateMenu(mondata.name, null,true);
                MapMenuUnit unit = Pool.GetComponent<MapMenuUnit>(go);
                float x = Math.Abs(mondata.range.lt.x - mondata.range.rd.x);
                float y = Math.Abs(mondata.range.lt.y - mondata.range.rd.y);
                // The target is the centre of the range when lt is the left, upper corner: lt
                // (10,20), rd (30,4) gives width 20, height 16, a rect at (10,4), x = 20 and y =
                // 20 − 8 = 12.
                Rect rect = new Rect(mondata.range.lt.x, mondata.range.rd.y, x, y);
                unit.targetNode.x = rect.center.x;
                unit.targetNode.y = rect.yMax - 0.5f * y;
                unit.unitType = MapMenuUnit.UnitType.Monster;
            }
        }
    }

    /// <summary>
    /// 创建地图目录菜单  场景传送点
    /// </summary>
    private void _BuildTransferMenus()
    {
        CreateMenu(OTManager.instance.GetOT("MAPNAVI_TITLE_2"), null);
        var transferList = ManagerTemplate<MapSceneManager>.instance.getCurTransformInfo();
        Config.TransferTemplate transfer = null;
        for (int i = 0; i < transferList.Count; i++)
        {
            transfer = transferList[i];
            // Each transfer point becomes a child entry titled with its sceneName, targeting the
            // centre of currentRange computed the same way as for monsters.
            GameObject go = CreateMenu(transfer.sceneName, null, true);
            MapMenuUnit unit = Pool.GetComponent<MapMenuUnit>(go);
            float x = Math.Abs(transfer.currentRange.lt.x - transfer.currentRange.rd.x);
            float y = Math.Abs(transfer.currentRange.lt.y - transfer.currentRange.rd.y);
            Rect rect = new Rect(transfer.currentRange.lt.x, transfer.currentRange.rd.y, x, y);
            unit.targetNode.x = rect.center.x;
            unit.targetNode.y = rect.yMax - 0.5f * y;
            unit.unitType = MapMenuUnit.UnitType.Transport;   
        }
    }

    /// <summary>
    /// With isChild the entry is added under the current subMenus; otherwise a new top-level entry
    /// is created, becomes subMenus for later children, and its GameObject is returned.
    /// </summary>
    private GameObject CreateMenu(string keyName, object data, bool isChild = false)
    {
        if (isChild)
        {
            return subMenus.AddSubBt(keyName, data);
        }
        subMenus = topMenus.CreateSortSubBT(keyName, data);
        return subMenus.gameObject;
    }

    #region 废弃
    /// <summary>
    /// Fills a prebuilt NaviMenu whose groups 0, 1 and 2 hold NPCs, monsters and transfer points,
    /// setting each group's title and then its entries.
    /// </summary>
    void OnBuildNaviMenuFinish(GameObject go)
    {
        DaltaVo.Log("------ OnBuildNaviMenuFinish ------");
        NaviMenu.basemenulist[0].UpdateMenuTitle("NPC");
        NaviMenu.basemenulist[1].UpdateMenuTitle(OTManager.instance.GetOT("MAPNAVI_TITLE_1"));
        NaviMenu.basemenulist[2].UpdateMenuTitle(OTManager.instance.GetOT("MAPNAVI_TITLE_2"));

        List<MenuUnit> npcunitlist = NaviMenu.secondmenudic[0];
        ShowNPCUnit(npcunitlist);

        List<MenuUnit> monunitlist = NaviMenu.secondmenudic[1];
        ShowMonUnit(monunitlist);
        
        List<MenuUnit> transformlist = NaviMenu.secondmenudic[2];
        ShowTransformUnit(transformlist);       
    }

    void ShowNPCUnit(List<MenuUnit> menulist)
    {
        long CurMapId = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId;
        var npcList = ManagerTemplate<MapSceneManager>.instance.getSceneNPClist(CurMapId);
        for (int i = 0; i < npcList.Count; i++)
        {
            // Entries are matched to NPCs by index, so menulist needs at least as many MapMenuUnit
            // items as the scene has NPCs; otherwise the indexer throws, or a null cast result
            // causes a NullReferenceException.
            MapMenuUnit unit = menulist[i] as MapMenuUnit;
            unit.targetNode.x = npcList[i].position.pos.x;
            unit.targetNode.y = npcList[i].position.pos.y;
            unit.UpdateMenuTitle(npcList[i].cfg.npcName);
            unit.NPCID = npcList[i].cfg.npcDocId;
            unit.unitType = MapMenuUnit.UnitType.NPC;
            
        }        
    }

    public void ShowMonUnit(List<MenuUnit> menulist)
    {        
        long CurMapId = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId;
        var monList = ManagerTemplate<MapSceneManager>.instance.getSceneMonList(CurMapId);
        // Unlike _BuildMonMenus, every monster is written here with no showMinimap check, using
        // the same range-centre target.
        for (int i = 0; i < monList.Count; i++)
        {
            MapMenuUnit unit = menulist[i] as MapMenuUnit;
            float x = Math.Abs(monList[i].range.lt.x - monList[i].range.rd.x);
            float y = Math.Abs(monList[i].range.lt.y - monList[i].range.rd.y);
            Rect rect = new Rect(monList[i].range.lt.x, monList[i].range.rd.y, x, y);
            unit.targetNode.x = rect.center.x;
            unit.targetNode.y = rect.yMax - 0.5f * y;
            unit.UpdateMenuTitle(monList[i].name);
            unit.unitType = MapMenuUnit.UnitType.Monster;
        }
    }

    public void ShowTransformUnit(List<MenuUnit> menulist)
    {
        var transformInfoList = ManagerTemplate<MapSceneManager>.instance.getCurTransformInfo();
        for (int i = 0; i < transformInfoList.Count; i++)
        {
            MapMenuUnit unit = menulist[i] as MapMenuUnit;
            //计算出传送门的坐标范围的中点坐标
            float x = Math.Abs(transformInfoList[i].currentRange.lt.x - transformInfoList[i].currentRange.rd.x);
            float y = Math.Abs(transformInfoList[i].currentRange.lt.y - transformInfoList[i].currentRange.rd.y);
            Rect rect = new Rect(transformInfoList[i].currentRange.lt.x, transformInfoList[i].currentRange.rd.y, x, y);
            unit.targetNode.x = rect.center.x;
            unit.targetNode.y = rect.yMax - 0.5f * y;

            unit.UpdateMenuTitle(transformInfoList[i].sceneName);
            unit.unitType = MapMenuUnit.UnitType.Transport;     
        }
    }
    #endregion
}
