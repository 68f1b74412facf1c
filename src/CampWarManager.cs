/*
 * Tracks camp war state on the client from server responses and scene events. OnInit subscribes
 * seven protocol handlers and three events, and OnDispose removes the same set. Most handlers only
 * store the latest response in a public field for UI code to read. StateResp decides whether the
 * war is running, closes the info panel when it is not, and reruns LoadScene on later stage
 * updates. LoadScene sets the dungeon plane and the guild dungeon panel for the current map type,
 * and BattleGateHpResp turns the configured block tiles on or off as the gate's HP changes.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using PrireLin.Net;
using Config;
using PrireLin.Interfaces;

public class CampWarManager : ManagerTemplate<CampWarManager>
{
    /// <summary>Camp war stage (CampStageResp.stage): 0 none, 1 preparing (players join), 2 fighting.</summary>
    public enum CampWarStage { None = 0, Apply = 1, Ready = 2 }

    #region 定义
    /// <summary>
    /// 是否进入阵营战 
    /// </summary>
    bool isEnterCampWar;


    CampBattleFlagStatusResp mCurFlagStatusRes = null;
    /// <summary>
    /// Becomes true after the first stage response; StateResp runs LoadScene only on the responses
    /// that follow.
    /// </summary>
    bool mInit = false;
    /// <summary>
    /// 是否找到玩家
    /// </summary>
    bool mIsFindPlayer = false;
    /// <summary>
    /// 进入阵营战的时候 
    /// 击杀排行
    /// </summary>
    public CampBattleKillRankResp nCBKRR;
    public CampBattleEnterInfoResp nCEIR;
    public CampBattleBossHpResp bossHpResp;
    public CampBattleGateHpResp gateHpResp;
    /// <summary>
    /// 设置城门数据
    /// </summary>
    bool isSetGateBlock = false;
    /// <summary>
    /// 阵营战预约时间数据
    /// </summary>
    public CampBattleReserveTimeResp reserveTimeResp;
    public CampStageResp stageResp;
    public CampBattleMasterResp masterResp;
    public CampBattleGuildRankResp guildRankResp;
    /// <summary>
    /// Set true by each guild rank response and never cleared in this class, so readers of
    /// guildRankResp must reset it themselves.
    /// </summary>
    public bool isRankChanged;

    /// <summary>
    /// Centre tile that GoToFlag passes to the path grid when choosing a destination.
    /// </summary>
    Vector2 flagPos = new Vector2(27, 32);
    PlayerVO doorDate = null;

    /// <summary>
    /// 获取大门信息
    /// </summary>
    public PlayerVO DoorDate
    {
        get
        {
            return doorDate;
        }
    }
    /// <summary>
    /// Prefers the server's percent once any gate HP response has arrived, else computes it from
    /// the PlayerVO given by the test0330 event; -1 means neither source gives a usable value.
    /// </summary>
    public int GetDoorHpPercent()
    {
        if( gateHpResp != null)
        {
            return gateHpResp.percent;
        }
        else if (doorDate != null)
        {
            if (doorDate.maxHP == 0)
            {
                JZLog.LogError("服务器发送的城门数据有问题,maxHp == " + doorDate.maxHP + ", curHp == " + doorDate.curHP);
                return -1;
            }
            // Integer percent, e.g. curHP 350 of maxHP 1000 gives 35; a maxHP of 0 is logged
            // and reported as unknown (-1).
            return doorDate.curHP * 100 / doorDate.maxHP;
        }
        return -1;
    }

    void test(params object[] args)
    {
        // Takes the PlayerVO from the first event argument; any other type leaves doorDate null.
        doorDate = args[0] as PlayerVO;
    }
    #endregion

    #region 数据初始化和释放

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnInit()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "test0330", test);   
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_PREPARED", LoadScene);
        EventManager.instance.AddEventListener(EventManager.instance, EventConst.GET_HERO_INFO, GetHeroInfo);

        ProtocolManager.instance.AddProtocolListent((int)OpCode.CAMP_BATTEL_ENTER_INFO_RESP, BattleEnterInfo);
        ProtocolManager.instance.AddProtocolListent((int)OpCode.CAMP_BATTEL_BOSS_HP_RESP, BattleBossHpResp);
        ProtocolManager.instance.AddProtocolListent((int)OpCode.CAMP_STAGE_RESP, StateResp);
        ProtocolManager.instance.AddProtocolListent((int)OpCode.CAMP_BATTEL_MASTER_RESP, BattleMasterResp);
        ProtocolManager.instance.AddProtocolListent((int)OpCode.CAMP_BATTEL_GUILD_RANK_RESP, BattleGuildRankResp);
        ProtocolManager.instance.AddProtocolListent((int)OpCode.CAMP_BATTEL_GATE_HP_RESP, BattleGateHpResp);
        ProtocolManager.instance.AddProtocolListent((int)OpCode.CAMP_BATTEL_RESERVE_TIME_RESP, BattleReserveTimeResp);
    }

    /// <summary>
    /// 释放
    /// </summary>
    protected override void OnDispose()
    {
        // Removes exactly the listeners OnInit added, with the same handlers, so none of them
        // outlives the manager.
        EventManager.instance.RemoveEventListener(EventManager.instance, "test0330", test);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_PREPARED", LoadScene);
        EventManager.instance.RemoveEventListener(EventManager.instance, EventConst.GET_HERO_INFO, GetHeroInfo);

        ProtocolManager.instance.RemoveProtocolListent((int)OpCode.CAMP_BATTEL_ENTER_INFO_RESP, BattleEnterInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)OpCode.CAMP_BATTEL_BOSS_HP_RESP, BattleBossHpResp);
        ProtocolManager.instance.RemoveProtocolListent((int)OpCode.CAMP_STAGE_RESP, StateResp);
        ProtocolManager.instance.RemoveProtocolListent((int)OpCode.CAMP_BATTEL_MASTER_RESP, BattleMasterResp);
        ProtocolManager.instance.RemoveProtocolListent((int)OpCode.CAMP_BATTEL_GUILD_RANK_RESP, BattleGuildRankResp);
        ProtocolManager.instance.RemoveProtocolListent((int)OpCode.CAMP_BATTEL_GATE_HP_RESP, BattleGateHpResp);
        ProtocolManager.instance.RemoveProtocolListent((int)OpCode.CAMP_BATTEL_RESERVE_TIME_RESP, BattleReserveTimeResp);
    }
    #endregion
    #region 协议回调

    void BattleGateHpResp(params object[] args)
    {
        // The payload is args[1]; it is stored even outside the camp war scene, so
        // GetDoorHpPercent reads it wherever it is called.
        gateHpResp = args[1] as CampBattleGateHpResp;
        SceneTemplate curSceneTmp = MapSceneManager.instance.getCurMapInfo();
        if (curSceneTmp != null && curSceneTmp.sceneType == (byte)SceneType.CAMP_WAR)
        {
            if (gateHpResp != null)
            {
                if (gateHpResp.percent > 0)
                {
                    // isSetGateBlock stops the tiles from being set again on every HP update while
                    // the gate stands; LoadScene clears it so a newly loaded scene gets them
                    // again.
                    if (!isSetGateBlock)
                    {
                        isSetGateBlock = true;
                        List<XY> blockArray = ConfigDataManage.getInstance().DataContant.campBattleBlock;
                        if (blockArray != null)
                        {
                            for (int i = 0; i < blockArray.Count; ++i)
                            {
                                MapSceneManager.BlockGridComponent.setDynamicBlock(blockArray[i].x, blockArray[i].y, true);
                            }
                        }
                    }

                }
                else
                {
                    // At 0 percent the flag is cleared and every configured tile is unset,
                    // repeated on each such response.
                    isSetGateBlock = false;
                    List<XY> blockArray = ConfigDataManage.getInstance().DataContant.campBattleBlock;
                    if (blockArray != null)
                    {
                        for (int i = 0; i < blockArray.Count; ++i)
                        {
                            MapSceneManager.BlockGridComponent.setDynamicBlock(blockArray[i].x, blockArray[i].y, false);
                        }
                    }
                }
            }
        }
    }

    void BattleReserveTimeResp(params object[] args)
    {
        reserveTimeResp = args[1] as NetProtocol.CampBattleReserveTimeResp;
    }

    void BattleGuildRankResp(params object[] args)
    {
        guildRankResp = args[1] as CampBattleGuildRankResp;
        isRankChanged = true;
    }

    void BattleMasterResp(params object[] args)
    {
        masterResp = args[1] as CampBattleMasterResp;
    }

    void StateResp(params object[] args)
    {

        stageResp = args[1] as CampStageResp;
        // Both START and READY count as entered; any other stage closes CampWarInfoView and, on
        // the camp war map, switches the dungeon plane to the DungeonsManager activity.
        isEnterCampWar = (stageResp.stage == (int)CampStageType.START ||
                      stageResp.stage == (int)CampStageType.READY);

        if (!isEnterCampWar)
        {
            Panel campInfo = UIManager.instance.getPanel("UI/Prefab/CampWar/CampWarInfoView");

            if (campInfo)
                UIManager.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarInfoView", true);

            var mapId = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType;
            if (mapId == (int)SceneType.CAMP_WAR && !isEnterCampWar)
            {
                Panel panel = UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
                if (panel != null)
                {
                    (panel as DungeonScenePlane).UpdatePlaneToActivity(ManagerTemplate<DungeonsManager>.instance.MoltenIronFortActivity().ToString());
                }
            }

           
        }
        else
        {
            // LoadScene runs here only when an earlier stage response was handled; the first
            // response merely sets mInit below.
            if (mInit)
            {
                LoadScene();
                mInit = true;
            }
        }
        mInit = true;
        // Dispatched after every stage response so views can refresh from IsStartWar, CanJoinWar
        // and stageResp.
        EventManager.instance.DispatchEvent(CampWarManager.instance, "UPDATE_CAMP_WAR_STATE");
    }

    void BattleBossHpResp(params object[] args)
    {
        bossHpResp = args[1] as CampBattleBossHpResp;
    }

    //自己的进入阵营战的信息
    void BattleEnterInfo(params object[] args)
    {
        nCEIR = args[1] as CampBattleEnterInfoResp;
    }

    void GetHeroInfo(params object[] args)
    {

    }
    #endregion
    /// <summary>
    /// 是否找到过玩家
    /// </summary>
    /// <returns></returns>
    public bool IsFindPlayer()
    {
        return mIsFindPlayer;
    }


    /// <summary>
    /// 到达位置时
    /// </summary>
    public void OnArrivedPosition()
    {
    }

    /// <summary>
    ///前往战旗位置
    /// </summary>
    public void GoToFlag()
    {
        // The chosen position is truncated to int tile coordinates before the move is requested.
        Vector2 goToPos = MapSceneManager.PathGrid.GetRectRandomWalkablePos(this.flagPos, 5, flagPos);
        ManagerTemplate<PathGuideManager>.instance.MoveToPosition((int)goToPos.x, (int)goToPos.y,true);
    }

   public bool IsStartWar
    {
        get { return isEnterCampWar; }
    }


    /// <summary>
    /// 重置寻路数据
    /// </summary>
    public void ResetFindPlayer()
    {
        // IsFindPlayer returns false afterwards.
        mIsFindPlayer = false;
        mCurFlagStatusRes = null;
    }
   
    void LoadScene(params object[] args)
    {
        // Each scene load clears the gate flag so the next positive gate HP response sets the
        // block tiles for the new map.
        isSetGateBlock = false;
        var mapId = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType;
        // Switches the plane only while the war is running; StateResp handles the not-running
        // case.
        if (mapId == (int)SceneType.CAMP_WAR && isEnterCampWar)
        {
            Panel panel = UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
            if (panel != null)
            {
                (panel as DungeonScenePlane).UpdatePlaneToActivity(DungeonScenePlane.SceneType.GongCheng.ToString());
            }
        }




        // The guild dungeon panel is opened on a guild dungeon map and closed on any other map.
        if (mapId == (int)SceneType.GUILD_DUGEON)
        {

            UIManager.instance.ShowUIPanel("UI/Prefab/Guild/Page/Dungeon/GuildDungeonPanel",false);
        }
        else
        {
            //防止在其他地图关闭UI界面
            GuildPaiHangPanel guildPanel = (GuildPaiHangPanel)UIManager.instance.getPanel("UI/Prefab/Guild/Page/Dungeon/GuildDungeonPanel");

            if (guildPanel)
                UIManager.instance.CloseUIPanel("UI/Prefab/Guild/Page/Dungeon/GuildDungeonPanel", true);
        }

    }
    public bool CanJoinWar()
    {
      // False before any stage response arrives, then true for READY or START.
      return (stageResp != null && (stageResp.stage == (int)CampStageType.READY || stageResp.stage == (int)CampStageType.START));
    }
}
