/*
 * Radar minimap for the local player. Start caches the player view, its PlayerVO and the PathGrid
 * object, then listens for HERO_DIRECTION_CHANGE to turn FoucusPoint toward the hero's facing;
 * OnDestroy removes that listener. Every Update, Detect places one pooled dot for each other
 * player inside the hero's sight area, at that player's grid offset from the local player. It then
 * hides leftover dots and writes the local player's grid column and row to CurrentPos.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;

public class Radar : MonoBehaviour
{
    public float RaderRange = 1f;
    /// <summary>
    /// Compass directions as z rotations 45 degrees apart: each clockwise step from NORTH at 135
    /// subtracts 45, ending at NORTHWEST as 180, which equals −180.
    /// </summary>
    Vector3 NORTH = new Vector3(0, 0, 135);
    Vector3 NORTHEAST = new Vector3(0, 0, 90);
    Vector3 EAST = new Vector3(0, 0, 45);
    Vector3 SOUTHEAST = new Vector3(0, 0, 0);
    Vector3 SOUTH = new Vector3(0, 0, -45);
    Vector3 SOUTHWEST = new Vector3(0, 0, -90);
    Vector3 WEST = new Vector3(0, 0, -135);
    Vector3 NORTHWEST = new Vector3(0, 0, 180);

    private GameObject ME;

    private PlayerVO meVO;
    List<GameObject> PointList = new List<GameObject>();
    private PathGridComponent pathGrid;
    private GameObject Player;

    public UILabel CurrentPos;

    public GameObject FoucusPoint;

    private float ScaleX;
    private float ScaleY;

    private int maxViewPoint = 10; //雷达可显示的最多点的个数

    // Use this for initialization
    void Start()
    {
        // These scale grid-cell offsets into local radar units; an offset of 3 columns gives x = 3
        // × 64/15 = 12.8.
        ScaleX = 64.0f / 15.0f;
        ScaleY = 4.260355f;
        InitRadar();
        PrireLin.Managers.EventManager.instance.AddEventListener(EventManager.instance ,"HERO_DIRECTION_CHANGE", _OnUpdateFocusDirection, false);
    }

    void OnDestroy()
    {
        PrireLin.Managers.EventManager.instance.RemoveEventListener(EventManager.instance, "HERO_DIRECTION_CHANGE", _OnUpdateFocusDirection);
    }

    void Update()
    {
        Detect();
    }

    /// <summary>
    /// 更新视角方向
    /// </summary>
    private void _OnUpdateFocusDirection(params object[] args)
    {
        // The event's args are ignored; the direction is read back from PlayerManager, and a value
        // outside the eight cases leaves the rotation unchanged.
        PlayerAniConifg.directionStatus direction = ManagerTemplate<PlayerManager>.instance.GetPlayerDirection();
        switch (direction)
        {
            case PlayerAniConifg.directionStatus.NORTH:
                FoucusPoint.RotateTo(NORTH, 0, 0);
                break;
            case PlayerAniConifg.directionStatus.NORTHEAST:
                FoucusPoint.RotateTo(NORTHEAST, 0, 0);
                break;
            case PlayerAniConifg.directionStatus.EAST:
                FoucusPoint.RotateTo(EAST, 0, 0);
                break;
            case PlayerAniConifg.directionStatus.SOUTHEAST:
                FoucusPoint.RotateTo(SOUTHEAST, 0, 0);
                break;
            case PlayerAniConifg.directionStatus.SOUTH:
                FoucusPoint.RotateTo(SOUTH, 0, 0);
                break;
            case PlayerAniConifg.directionStatus.SOUTHWEST:
                FoucusPoint.RotateTo(SOUTHWEST, 0, 0);
                break;
            case PlayerAniConifg.directionStatus.WEST:
                FoucusPoint.RotateTo(WEST, 0, 0);
                break;
            case PlayerAniConifg.directionStatus.NORTHWEST:
                FoucusPoint.RotateTo(NORTHWEST, 0, 0);
                break;
        }
    }

    //初始化雷达
    private void InitRadar(params object[] args)
    {
        ME = ManagerTemplate<PlayerManager>.instance.playerView;
        meVO = ME.GetComponent<PlayerVO>();

        // If no object is named PathGrid, GameObject.Find returns null and GetComponent throws, so
        // Start stops before subscribing to direction changes.
        GameObject PathGridObj = GameObject.Find("PathGrid");
        pathGrid = PathGridObj.GetComponent<PathGridComponent>();
        Player = ManagerTemplate<PlayerManager>.instance.playerView;
    }

    //检测雷达范围内的玩家
    private void Detect()
    {
        // Player is set only in InitRadar, so Detect does nothing until Start has run with a
        // player view, and while that view is null or destroyed.
        if (Player == null)
        {
            return;
        }
        List<MapAvatarData> AvatarDataList = ManagerTemplate<MapAvatarManager>.instance.getScenePlayers(true);
        int PointCount = 0;
        foreach (MapAvatarData playerAvatarData in AvatarDataList)
        {
            // Sight is tested on toGridPos while the dot is placed from curGridPos.
            if (playerAvatarData != null && playerAvatarData.PlayerVO.playerID != meVO.playerID && ManagerTemplate<PlayerManager>.instance.IsInHeroSightArea(playerAvatarData.PlayerVO.toGridPos))
            {
                Vector2 otherPos = playerAvatarData.PlayerVO.curGridPos;
                // Example: other at (12,8) and self at (10,10) give offset (2,−2) and a dot at
                // about (8.53, −8.52).
                Vector2 pos = otherPos - meVO.curGridPos;
                Vector3 tartgerPos = new Vector3(pos.x * ScaleX, pos.y * ScaleY, 0);

                // Dots are reused by index, and new ones come from the pool only when PointCount
                // reaches the list size, so the list never shrinks: with 3 dots and 5 visible
                // players, dots 0–2 move and 2 are added; if the next frame sees 1 player,
                // RefleshRadar hides dots 1–4.
                if (PointCount < PointList.Count && PointList.Count != 0)
                {
                    PointList[PointCount].transform.localPosition = tartgerPos;
                }
                else
                {
                    GameObject go = Pool.Get("UI/Prefab/MapNavi/RadarPoint", transform);
                    PointList.Add(go);

                    go.transform.localPosition = tartgerPos;
                }

                if (!PointList[PointCount].activeInHierarchy)
                {
                    PointList[PointCount].SetActive(true);
                }
                PointCount++;
            }
            
        }
        RefleshRadar(PointCount);
        PlayerPos(Player.transform.position);
    }
    
    //刷新雷达
    private void RefleshRadar(int count)
    {
        for (int i = count; i < PointList.Count; i++)
        {
            if (PointList[i].activeInHierarchy)
            {
                PointList[i].SetActive(false);
            }
        }
    }

    private void PlayerPos(Vector3 place)
    {
        if (MapSceneManager.PathGrid != null)
        {
            // The world position is mapped to a grid cell and shown as its column and row; while
            // MapSceneManager.PathGrid is null the label keeps its previous text.
            int index = MapSceneManager.PathGrid.GetCellIndex(place);
            float x = MapSceneManager.PathGrid.GetColumn(index);
            float y = MapSceneManager.PathGrid.GetRow(index);
            CurrentPos.text = "X:" + x + ", Y:" + y;
        }
    }
}
