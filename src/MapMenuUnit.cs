/*
 * A map navigation menu item that sends the player to its stored target when clicked. Monster and
 * transfer items move to targetNode, and NPC items guide to a point near NPC NPCID. Both paths
 * then dispatch the mini map path guide and navigation start events with the destination; other
 * types do nothing.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 地图导航界面item
/// </summary>
public class MapMenuUnit : MenuUnit
{
    public enum UnitType
    {
        None,
        Monster,
        NPC,
        Transport,
        LastNotUse,
    }

    public UnitType unitType;
    public int NPCID;
    public Vector2 targetNode = new Vector2();

    protected override void _OnClickMenu()
    {
        switch (unitType)
        {
            case UnitType.Monster:
            case UnitType.Transport:
                MoveToPosition();
                break;
            case UnitType.NPC:
                MoveToNpc();
                break;
        }
    }

    /// <summary>
    /// 点击item,人物移动到指定位置
    /// </summary>
    void MoveToPosition()
    {
        ManagerTemplate<PlayerManager>.instance.MoveToPosition(targetNode); 
        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, GameEvent.MINI_MAP_PATH_GUIDE);
        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, GameEvent.NAVIGATION_START, targetNode);
    }
    void MoveToNpc()
    {
        // The destination comes from the NPC manager rather than from targetNode.
        Vector2 nearTargetPos = ManagerTemplate<NpcManager>.instance.GuideToNpcNearPos(NPCID);
        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, GameEvent.MINI_MAP_PATH_GUIDE);
        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, GameEvent.NAVIGATION_START, nearTargetPos); 
    }
}
