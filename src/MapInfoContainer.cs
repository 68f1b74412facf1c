/*
 * Fills a scrollable navigation list for the current map with NPCs, monster areas or transfer
 * points. BuildNaviList creates a fixed pool of hidden NaviUnit rows once. Each Show method then
 * hides all rows, activates one row per entry in order, and writes its label, target point and
 * type. The grid is repositioned right away and the scroll view reset through a zero-delay Invoke.
 * BuildNaviList must run before any Show method, because the Show methods address rows by entry
 * index.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;

public class MapInfo
{
    /// <summary>
    /// Pairs a map position tag with a UI object.
    /// </summary>
    public MapConfig.PositionTag type;
    public GameObject info;
    public MapInfo()
    {

    }
    public void PackInfo()
    {
    }
}

public class MapInfoContainer : MonoBehaviour
{
    public GameObject template;
    public UIGrid infogrid;
    public UIScrollView container;
    public InfoType mInfoType;
    /// <summary>
    /// Guards BuildNaviList so the pool is built only once.
    /// </summary>
    bool isBuilt = false;
    //UI按钮
    public UIButton btnNPC;
    public UIButton btnMon;
    public UIButton btnTP;
    public UIToggle toggleNPC;


    /// <summary>
    /// Number of rows BuildNaviList creates; the Show methods address these rows by entry index.
    /// </summary>
    int maxInfoLine = 100;
    List<GameObject> transformList = new List<GameObject>();

    public int spacing = 80;
    public int padding = 10;


    
    List<NaviUnit> naviUnitList = new List<NaviUnit>();

    public enum InfoType
    {
        NPC,
        Monster,
        Spot,
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnNPC).onClick = OnClickbtnNPC;
        Pool.GetComponent<UIEventListener>(btnMon).onClick = OnClickbtnMon;
        Pool.GetComponent<UIEventListener>(btnTP).onClick = OnClickbtnTP;
    }

    void OnClickbtnNPC(GameObject go)
    {
        ShowNPCUnit();
    }

    void OnClickbtnMon(GameObject go)
    {
        ShowMonUnit();
    }
    void OnClickbtnTP(GameObject go)
    {
        ShowTransformUnit();
    }
    public void BuildNaviList()
    {
        if (null != template && !isBuilt)
        {
            for (int i = 0; i < maxInfoLine; i++)
            {
                GameObject obj = NGUITools.AddChild(infogrid.gameObject, template);
                // Template copies without a NaviUnit are still added to the grid but are never
                // filled.
                NaviUnit naviNnit = obj.GetComponent<NaviUnit>();
                if (null != naviNnit)
                {
                    naviUnitList.Add(naviNnit);
                }
                // Rows start hidden until a Show method activates them.
                obj.SetActive(false);
                infogrid.Reposition();
            }
            isBuilt = true;
        }
    }


    public void ShowTransformUnit()
    {
        ResetNaviUnit();
        List<TransferTemplate> tpList = ManagerTemplate<MapSceneManager>.instance.getCurTransformInfo();
        for (int i = 0; i < tpList.Count; i++)
        {
            naviUnitList[i].gameObject.SetActive(true);

            float width = System.Math.Abs(tpList[i].currentRange.lt.x - tpList[i].currentRange.rd.x);
            float height = System.Math.Abs(tpList[i].currentRange.lt.y - tpList[i].currentRange.rd.y);
            // Builds a rect from the area corners: x from lt, y from rd, and absolute width and
            // height.
            Rect tpMiddle = new Rect(tpList[i].currentRange.lt.x, tpList[i].currentRange.rd.y, width, height);
            naviUnitList[i].targetNode.x = tpMiddle.center.x;
            // yMax minus half the height is the rect's vertical center. Corners lt (10, 40) and rd
            // (30, 20) give a 20 by 20 rect at (10, 20), so the target is (20, 30).
            naviUnitList[i].targetNode.y = tpMiddle.yMax - 0.5f * height;

            naviUnitList[i].UnitInfo.text = tpList[i].sceneName;
            naviUnitList[i].unitType = NaviUnit.UnitType.Transport;
        }

        infogrid.Reposition();
        // The scroll view reset goes through Invoke so it runs after this call, once the grid
        // change is applied.
        Invoke("ResetScrollView", 0);
    }

    public void ShowMonUnit()
    {
        ResetNaviUnit();

        List<MonData> monList = new List<MonData>();
        // Monster areas are looked up by the current scene's id.
        long sceneID = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId;
        monList =  ManagerTemplate<MapSceneManager>.instance.getSceneMonList(sceneID);
        for (int i = 0; i < monList.Count; i++)
        {
            naviUnitList[i].gameObject.SetActive(true);

            float width = System.Math.Abs(monList[i].range.lt.x - monList[i].range.rd.x);
            float height = System.Math.Abs(monList[i].range.lt.y - monList[i].range.rd.y);
            Rect tpMiddle = new Rect(monList[i].range.lt.x, monList[i].range.rd.y, width, height);
            naviUnitList[i].targetNode.x = tpMiddle.center.x;
            naviUnitList[i].targetNode.y = tpMiddle.yMax - 0.5f * height;
            naviUnitList[i].UnitInfo.text = monList[i].name;
            naviUnitList[i].unitType = NaviUnit.UnitType.Monster;
        }
            infogrid.Reposition();
     
        Invoke("ResetScrollView", 0);
    }

    public void ShowNPCUnit()
    {
        ResetNaviUnit();
        List<MapSceneManager.NPCMapInfo> npcList = new List<MapSceneManager.NPCMapInfo>();
        long sceenID = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId;
        npcList = ManagerTemplate<MapSceneManager>.instance.getSceneNPClist(sceenID);
        for (int i = 0; i < npcList.Count; i++)
        {
            naviUnitList[i].gameObject.SetActive(true);

            // NPC rows target the NPC's stored position directly and carry its doc id.
            naviUnitList[i].targetNode.x = npcList[i].position.pos.x;
            naviUnitList[i].targetNode.y = npcList[i].position.pos.y;

            naviUnitList[i].UnitInfo.text = npcList[i].cfg.npcName;
            naviUnitList[i].NPCID = npcList[i].cfg.npcDocId;
            naviUnitList[i].unitType = NaviUnit.UnitType.NPC;
        }

        infogrid.Reposition();

        // Turns the NPC toggle on so the tab state matches when this list is shown from code.
        toggleNPC.value = true;

        
        Invoke("ResetScrollView", 0);
    }



    void ResetNaviUnit()
    {
        // Clears every row so entries from a previous list never remain visible.
        foreach (NaviUnit unit in naviUnitList)
        {
            unit.unitType = NaviUnit.UnitType.None;
            unit.gameObject.SetActive(false);
        }
    }

    void ResetScrollView()
    {
        container.ResetPosition();
    }
}
