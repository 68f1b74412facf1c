/*
 * Clickable navigation menu entry. Start wires btnUnit to a handler that branches on unitType.
 * Monster and Transport send the player's NavigationAgentComponent to targetNode, NPC asks
 * NpcManager to guide to NPCID in the current scene, and None or LastNotUse do nothing. Both
 * movement paths then dispatch MINI_MAP_PATH_GUIDE on PathGuideManager.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using SimpleAI.Steering;
using PureMVC.Patterns;

public class NaviUnit : MonoBehaviour
{
    public enum UnitType
    {
        None,
        Monster,
        NPC,
        Transport,
        LastNotUse,
    };
    
    public GameObject Unit;
    public UILabel UnitInfo;

    private MyPlaceMap navimap;

    public int NPCID = 0;

    public UIButton btnUnit;
    public Vector2 targetNode = new Vector2();

    public UnitType unitType = UnitType.None;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnUnit).onClick = OnClickbtnUnit;
    }

    private int curSceneID
    {
        get
        {
            // Read from MapSceneManager on every access, so it reflects the scene at click time.
            return ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId;
        }
    }

    private void OnClickbtnUnit(GameObject go)
    {
        switch(unitType)
        {
            case UnitType.Monster:
            case UnitType.Transport:
                MoveToPosition();
                break;
            case UnitType.NPC:
                MoveToNpc();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 移动到怪物和传送门点处
    /// </summary>
    private void MoveToPosition()
    {
        // GameObject.FindGameObjectWithTag returns null when no object has the tag, and the
        // GetComponent call then throws before any movement starts.
        GameObject go = GameObject.FindGameObjectWithTag("MyPlaceMap");
        navimap = go.GetComponent<MyPlaceMap>();
        ManagerTemplate<PlayerManager>.instance.playerView.GetComponent<NavigationAgentComponent>().MoveToNode(targetNode, float.MaxValue);
        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE");
    }

    /// <summary>
    /// 移动到NPC
    /// </summary>
    private void MoveToNpc()
    {
        GameObject go = GameObject.FindGameObjectWithTag("MyPlaceMap");
        navimap = go.GetComponent<MyPlaceMap>();
        ManagerTemplate<NpcManager>.instance.GuideToNPC(NPCID, curSceneID);
        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE");
    }
}
