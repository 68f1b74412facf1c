/*
 * Keeps the NPC avatars in the current map in step with server sync and update messages, walks the
 * hero to a chosen NPC, and dispatches clicks on NPCs. NPC enter messages that arrive before the
 * scene has loaded are buffered in npcData and turned into avatars when SCENE_INITED fires. Later
 * messages create or refresh avatars directly through MapAvatarManager. Guiding sets curFindNPC
 * and either routes to another scene or walks to a cell near the NPC. OnArrivedPosition then
 * checks the 3x3 area, turns the hero and calls ClickNpc. ClickNpc picks a chat task, an escort
 * step, the function 1099 panel or the generic NPC panel.
 */
using System.Collections.Generic;

using UnityEngine;
using System;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using NetProtocol;
using Config;

using PrireLin.Managers;

using SimpleAI;

public class NpcManager : ManagerTemplate<NpcManager>
{
    /// <summary>
    /// 当前npc配置
    /// </summary>
    private NpcTemplate curNpcTemplate;

    /// <summary>
    /// Set together with NpcId and curNpcTemplate at the start of ClickNpc, so panels opened from a
    /// click can read the clicked NPC.
    /// </summary>
    public PlayerVO curPlayerVO;
    /// <summary>
    /// 点击的功能
    /// </summary>
    public int curEventId;

    /// <summary>
    /// npc功能配置
    /// </summary>
    private NpcFunTbl npcFunTbl;

    /// <summary>
    /// 当前npcID
    /// </summary>
    public long NpcId;


    /// <summary>
    /// npc传送表
    /// </summary>
    private NpcTransferTbl npcTransferTbl;
    /// <summary>
    /// npc列表
    /// </summary>
    private NpcTbl npcTbl;
    /// <summary>
    /// 所有的NPCViewObject
    /// </summary>
    protected Dictionary<long, GameObject> npcViewDict = new Dictionary<long, GameObject>();
    /// <summary>
    /// 当前NPC数据
    /// </summary>
    private Dictionary<long, NetProtocol.NpcInfo> npcData = new Dictionary<long, NetProtocol.NpcInfo>();

    /// <summary>
    /// 当前窗口的名称
    /// </summary>
    public string CurPlaneName = string.Empty;

    protected override void OnInit()
    {
        npcFunTbl = ConfigDataManage.getInstance().NpcFunTbl;
        npcTransferTbl = ConfigDataManage.getInstance().NpcTransferTbl;
        npcTbl = ConfigDataManage.getInstance().NpcTbl;
        // The two protocol handlers apply server pushes. OnSeneEntered turns NPCs buffered before
        // the scene loaded into avatars.
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_NPC_SYN_RESP, this._OnNpcSyn);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_NPC_UPDATE_RESP, _OnNpcInfoUpdate);
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
    }


    protected override void OnDispose()
    {
        // Clears the buffered NPC data before the handlers are removed.
        reset();
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_NPC_SYN_RESP, this._OnNpcSyn);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_NPC_UPDATE_RESP, _OnNpcInfoUpdate);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
    }

    /// <summary>
    /// 引导到指定场景找npc
    /// </summary>
    /// <param name="npcCfgID"></param>
    /// <param name="toSceneID"></param>
    public void GuideToNPC(int npcCfgID, int toSceneID)
    {
        curFindNPC = npcCfgID;
        // For another scene, only the scene route starts here; the walk to the NPC itself does
        // not.
        if (toSceneID != MapSceneManager.curMapID)
        {
            ManagerTemplate<PathGuideManager>.instance.GuideTo(toSceneID);
        }
        else
        {
            GuideToNpcNearPos(npcCfgID);
        }
    }

    /// <summary>
    /// 依据当前场景去找npc
    /// </summary>
    /// <param name="npcId"></param>
    public void GuildToNpc(int npcId)
    {
        NpcTemplate tmpl = ManagerTemplate<NpcManager>.instance.getNpcData(npcId);
        // The scene comes from the NPC config, so callers need only the config id. The same-scene
        // branch goes straight to the near-position walk.
        int npcSceneID = tmpl.sceneId;

        if (npcSceneID == MapSceneManager.curMapID)
        {
            this.GuideToNpcNearPos(npcId);
        }
        else
        {
            this.GuideToNPC(npcId, npcSceneID);
        }
    }


    /// <summary>
    /// 引导到指定npc附近
    /// </summary>
    /// <param name="npcCfgID"></param>
    public Vector2 GuideToNpcNearPos(int npcCfgID)
    {
        // Any running path guide is cancelled so that this target replaces it.
        ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
        curFindNPC = npcCfgID;
        NpcPosition npcPos = ManagerTemplate<MapSceneManager>.instance.getCurMapNpcPos(npcCfgID);
        if (npcPos == null)
        {
            JZLog.LogError("当前地图:" + MapSceneManager.curMapID + "不存在该npc:" + npcCfgID, String.Empty);
        }
        Vector2 toPos = new Vector2(npcPos.pos.x, npcPos.pos.y);
        //当角色的脚底所在的格子不在npc的3X3范围内时，根据npc朝向引导到npc前方逻辑格子去寻路
        Vector2 cenvert = PlayerManager.heroVO.curGridPos;
        if (!MapSceneManager.PathGrid.GetRect(toPos, 3).Contains(PlayerManager.heroVO.curGridPos))
        {
            NpcTemplate curNpcTemplate = ManagerTemplate<NpcManager>.instance.getNpcData(npcCfgID);
            Vector2 directionpos = DirectorUtil.GetDirection((PlayerAniConifg.directionStatus)curNpcTemplate.direction);
            // Otherwise the target is the cell GetDirectionPos gives from the NPC's cell, with
            // distance 2, along the direction in the NPC's config. This puts the hero in front of
            // the NPC.
            cenvert = MapSceneManager.PathGrid.GetDirectionPos(toPos, 2, directionpos);
        }

        // Coordinates are truncated to int for the move, and the same cell is returned to the
        // caller.
        ManagerTemplate<PathGuideManager>.instance.MoveToPosition((int)cenvert.x, (int)cenvert.y, true);
        return cenvert;
    }
    /// <summary>
    /// 引导到指定npc附近
    /// </summary>
    /// <param name="npcCfgID"></param>
    /// <param name="npcPos"></param>
    public void GuideToNPC(int npcCfgID, Vector2 npcPos)
    {
        curFindNPC = npcCfgID;
        GuideToNpcNearPos(npcCfgID);
    }

    /// <summary>
    /// 寻路到了指定位置（默认以npc作为中心，周围3X3的格子范围）
    /// </summary>
    public void OnArrivedPosition()
    {
        // Re-reads the NPC cell for curFindNPC. If the map has no entry for it, nothing happens
        // and the target stays set.
        NpcPosition npcPos = ManagerTemplate<MapSceneManager>.instance.getCurMapNpcPos(curFindNPC);
        if (npcPos != null)
        {
            Vector2 toPos = new Vector2(npcPos.pos.x, npcPos.pos.y);
            if (MapSceneManager.PathGrid.GetRect(toPos, 3).Contains(PlayerManager.heroVO.curGridPos))
            {
                //朝向npc
                MapAvatarData npcAvatar = getCurNpcAvatar();
                // If no matching NPC avatar is in the scene, the target is kept so that a later
                // arrival can try again.
                if (npcAvatar != null)
                {
                    // The hero turns along the world-space offset from its own view to the NPC's
                    // view.
                    Vector3 dp = npcAvatar.AvatarView.transform.position - ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.transform.position;
                    PlayerManager.PlayerView.AniControl.changeDirectionStatus(dp.x, dp.y);

                    //同步位置和朝向
                    ManagerTemplate<PlayerManager>.instance.SynPlayerMove(PlayerManager.heroVO.curGridPos, true);


                    // The NPC opens automatically only when no task is in progress. The search
                    // target is cleared in both cases.
                    if (!ManagerTemplate<TaskManager>.instance.IsInTask())
                    {
                        this.ClickNpc(npcAvatar.PlayerVO);
                    }
                    ResetFindNpc();
                }
            }
            else
            {
                // The hero is still outside the 3x3 area, so the walk toward the NPC starts again,
                // repeating until an arrival lands inside it.
                GuideToNpcNearPos(curFindNPC);
            }
        }
    }

    /// <summary>
    /// 点击聊天类任务NPC
    /// </summary>
    private bool _CheckIsChatTask(PlayerVO curNpc)
    {
        // Only the main task's first target is checked. It must be a chat target whose id is this
        // NPC's ConfigID, and it must be unfinished, meaning srcnum differs from destnum.
        TaskInfo taskInfo = ManagerTemplate<TaskManager>.instance.FindMainTask();
        if ((taskInfo != null) && (taskInfo.target[0].type == (int)TaskTargetData.TaskType.CHAT_WITH_SOMEONE)
               && (taskInfo.target[0].id == curNpc.ConfigID) && (taskInfo.target[0].srcnum != taskInfo.target[0].destnum))
        {
            TaskTarget target = ManagerTemplate<TaskManager>.instance.GetTaskDetail(taskInfo.tid).target[0];

            // The chat panel is parented beside the player view and placed at the player's local
            // position, so it appears at the hero.
            GameObject go = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/CrossChestPanel", true);
            go.gameObject.transform.parent = ManagerTemplate<PlayerManager>.instance.playerView.transform.parent;
            go.gameObject.transform.localPosition = ManagerTemplate<PlayerManager>.instance.playerView.transform.localPosition;

            TaskTargetData data = ManagerTemplate<TaskManager>.instance.GetTaskTargetData(target);
            List<string> talkData = ManagerTemplate<TaskManager>.instance.GetTalkDataContents(data.targetID);
            Collect collect = ManagerTemplate<MapSceneManager>.instance.GetCollect(target.id);

            // The count passed is what remains: for example, srcnum 1 and destnum 3 give 2.
            go.GetComponent<CollectingStateView>().StartCountTimeChat(3000, talkData, collect.icon,
                taskInfo.target[0].id, taskInfo.target[0].destnum - taskInfo.target[0].srcnum);

            // Returning true makes ClickNpc stop before any other NPC function runs.
            return true;
        }
        else
        {
            return false;
        }
    }

    public void FaceToNpc()
    {
        // Uses the same area check as OnArrivedPosition but only turns the hero, with no position
        // sync, no click and no target reset.
        NpcPosition npcPos = ManagerTemplate<MapSceneManager>.instance.getCurMapNpcPos(curFindNPC);
        if (npcPos != null)
        {
            Vector2 toPos = new Vector2(npcPos.pos.x, npcPos.pos.y);
            if (MapSceneManager.PathGrid.GetRect(toPos, 3).Contains(PlayerManager.heroVO.curGridPos))
            {
                //朝向npc
                MapAvatarData npcAvatar = getCurNpcAvatar();
                if (npcAvatar != null)
                {
                    Vector3 dp = npcAvatar.AvatarView.transform.position - ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.transform.position;
                    PlayerManager.PlayerView.AniControl.changeDirectionStatus(dp.x, dp.y);
                }
            }
        }
    }

    public void ResetFindNpc()
    {
        curFindNPC = 0;
    }

    /// <summary>
    /// 获取下一时间要判断到达的npc
    /// </summary>
    /// <returns></returns>
    public MapAvatarData getCurNpcAvatar()
    {
        // A curFindNPC of 0 means there is no target. Otherwise the first scene NPC avatar with
        // that ConfigID is returned.
        if (curFindNPC > 0)
        {
            List<MapAvatarData> list = ManagerTemplate<MapAvatarManager>.instance.getScenePlayers(false);
            foreach (MapAvatarData data in list)
            {
                if (data.PlayerVO.ConfigID == curFindNPC && data.PlayerVO.type == PlayerData.PlayerType.NPC)
                {
                    return data;
                }
            }
        }
        return null;
    }


    /// <summary>
    /// 检查目标是否为NPC类型
    /// </summary>
    /// <returns></returns>
    public static bool IsNpc(PlayerVO npc)
    {
        return npc.type == PlayerData.PlayerType.NPC;
    }


    public NpcTransferTbl getNpcTransfer()
    {
        return npcTransferTbl;
    }


    /// <summary>
    /// 获取当前npc配置
    /// </summary>
    /// <returns></returns>
    public NpcTemplate getNpcTemplate()
    {
        return curNpcTemplate;
    }

    ///<summary>
    /// 服务器通知场景加载完成，客户端根据当前场景所显示的NPC信息来更新当前的NPC
    ///</summary>
    private void OnSeneEntered(params System.Object[] args)
    {
        // npcData keeps its entries after this loop, so each later scene-initialised event checks
        // them again and skips ids that already have an avatar.
        foreach (NetProtocol.NpcInfo data in npcData.Values)
        {
            MapAvatarData avatar = GetAvatarData(data.npc_id);
            if (avatar == null)
            {
                avatar = createNPC(data);
                ManagerTemplate<MapAvatarManager>.instance.addAvatarData(avatar);
            }
        }
    }

    /// <summary>
    /// 更新当前NPC数据
    /// </summary>
    /// <param name="args"></param>
    private void _OnNpcInfoUpdate(params System.Object[] args)
    {
        NetProtocol.MapNpcUpdateResp resp = args[1] as NetProtocol.MapNpcUpdateResp;
        // Only NPCs that already have an avatar are refreshed; ids without one are ignored.
        if (resp.npcinfo.Length > 0)
        {
            foreach (NetProtocol.NpcInfo data in resp.npcinfo)
            {
                MapAvatarData avatar = ManagerTemplate<NpcManager>.instance.GetAvatarData(data.npc_id);
                if (avatar != null)
                {
                    avatar.PlayerVO.InitData(data);
                    avatar.PlayerView.UpdatePlayerName();
                }
            }
        }

    }

    /// <summary>
    /// 收到NPC新增，删除消息
    /// </summary>
    private void _OnNpcSyn(params System.Object[] args)
    {
        NetProtocol.MapNpcSynResp resp = args[1] as NetProtocol.MapNpcSynResp;
        if (resp.npc_enter_infos.Length > 0)
        {
            foreach (NetProtocol.NpcInfo data in resp.npc_enter_infos)
            {
                // Before the scene has loaded, entries are only buffered for OnSeneEntered.
                // Dictionary.Add throws if the same npc_id is buffered twice.
                if (!MapSceneManager.IsSceneLoaded)
                {
                    npcData.Add(data.npc_id, data);
                }
                else
                {
                    // After loading, a known id has its data re-initialised instead of getting a
                    // second avatar.
                    MapAvatarData avatar = ManagerTemplate<NpcManager>.instance.GetAvatarData(data.npc_id);
                    if (avatar == null)
                    {
                        avatar = createNPC(data);
                        ManagerTemplate<MapAvatarManager>.instance.addAvatarData(avatar);
                    }
                    else
                    {
                        avatar.PlayerVO.InitData(data);
                    }
                }
            }
        }

        if (resp.del_npc_ids.Length > 0)
        {
            foreach (long tmpid in resp.del_npc_ids)
            {
                MapAvatarData avatar = ManagerTemplate<NpcManager>.instance.GetAvatarData(tmpid);
                // Removing the NPC last clicked also closes NpcPanel and the panel named by
                // CurPlaneName.
                if (tmpid == NpcId)
                {
                    ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Npc/NpcPanel", true);
                    ManagerTemplate<UIManager>.instance.CloseUIPanel(CurPlaneName, true);
                }
                if (avatar != null)
                {
                    ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(avatar, false);
                }
            }
        }
    }

    private MapAvatarData createNPC(NetProtocol.NpcInfo info)
    {
        // The object is named from the config id plus the type name: for example, npc_doc_id 1001
        // gives "1001NPC".
        string PlayerTag = info.npc_doc_id.ToString() + PlayerData.PlayerType.NPC.ToString();
        // The view comes from the pool under the "NPC" key, using the map monster view resource.
        GameObject avatar = Pool.Get(PlayerData.PlayerType.NPC.ToString(), ResConfig.MAP_MONSTER_VIEW, null);
        avatar.name = PlayerTag;
        PlayerVO playerVO = avatar.GetComponent<PlayerVO>();
        playerVO.InitData(info);
        MapAvatarData avatarData = MapAvatarData.CreateAvatarData(playerVO, avatar, false);
        // The object is activated only after its PlayerVO and avatar data are set up.
        avatar.SetActive(true);
        return avatarData;
    }

    /// <summary>
    /// 获取NPCAvatar数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public MapAvatarData GetAvatarData(long id)
    {
        return ManagerTemplate<MapAvatarManager>.instance.getAvatarData(id, PlayerData.PlayerType.NPC);
    }

    public void ClickNpc(PlayerVO pv)
    {
        // The clicked NPC's id, config and PlayerVO are recorded first. This way getNpcTemplate
        // and getCurNpcFun see this NPC even when a chat task ends the click early.
        NpcId = pv.playerID;
        curNpcTemplate = getNpcData(pv.ConfigID);
        curPlayerVO = pv;

        if (_CheckIsChatTask(pv)) return;  //点击剧情类NPC聊天任务

        // An NPC with no config or no functions opens nothing.
        if (curNpcTemplate != null && curNpcTemplate.npcFunction.Count > 0)
        {
            // Function 1099 decides whether its own panel opens instead of the generic NPC panel.
            NpcFunction npcFun = curNpcTemplate.npcFunction.Find((NpcFunction e) =>
            {
                return e.functionId == 1099;
            });

            //每日活動——植樹
            // The daily cart (single escort type 2), else the letter (type 3), whose path this NPC is on.
            int escortType = ManagerTemplate<EscortManager>.instance.IsCurDailyEscortingNpc((int)pv.ConfigID, TaskData.SingleEscortType.Daily) != -1 ? TaskData.SingleEscortType.Daily : TaskData.SingleEscortType.DailyInfo;
            // -1 means this NPC is not on the current escort path of the chosen type.
            int planteridNPC = ManagerTemplate<EscortManager>.instance.IsCurDailyEscortingNpc((int)pv.ConfigID, escortType);
            DailyEscortInfo daily = escortType == TaskData.SingleEscortType.Daily ? ManagerTemplate<EscortManager>.instance.OpendDailyEscort_common : ManagerTemplate<EscortManager>.instance.OpendDailyEscort_info;

            // The tree-planting escort goes before function 1099; the last tree opens the reward
            // panel, a letter not yet taken is taken at its first NPC and any other tree sends a
            // progress commit.
            if (planteridNPC != -1)//植树
            {
                if (ManagerTemplate<EscortManager>.instance.isLastNPC(escortType, (int)pv.ConfigID))//最后一棵树
                {
                    // The reward panel gets escortType - 1 as its argument: type 2 passes "1" and
                    // type 3 passes "2".
                    ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/EscortRewardPanel", true,
                        (escortType - 1).ToString(), 0, null, 100, false);
                }
                else if (daily.cargo_id == 0)
                {
                    // A cargo_id of 0 means nothing has been taken yet, so the escort is started
                    // with daily.id.
                    StartDailyEscortReq start = new StartDailyEscortReq();
                    start.id = daily.id;
                    ProtocolManager.instance.SendMessage((int)ProtoId.StartDailyEscortReq, start);
                }
                else
                {
                    CommitEscortReq req = new CommitEscortReq();
                    req.id = daily.cargo_id;
                    // The NPC's ConfigID is sent as the progress value through the escort command,
                    // not straight through the protocol manager.
                    req.progress = (int)pv.ConfigID;
                    Facade.Instance.SendNotification(EscortCommand.NAME, req, "COMMIT_ESCORT");
                }
            }
            else if (npcFun != null)
            {
                // The panel path comes from the npcRes of function config 1099, and the function's
                // extra value is passed as the panel argument.
                string name = ManagerTemplate<NpcManager>.instance.getUIString(1099);
                ManagerTemplate<UIManager>.instance.ShowUIPanel(name, true, npcFun.extra.ToString(), 0, null, 100, false);
                Panel panel = ManagerTemplate<UIManager>.instance.getPanel(name);
                if (panel)
                {
                    panel.UpdateData(1099);
                }
            }
            else
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Npc/NpcPanel", true, string.Empty, 0, null, 100, false);
            }
        }
    }

    /// <summary>
    /// 根据NPC功能配置ID获取NPC功能资源名称
    /// </summary>
    /// <param name="npcFunId"></param>
    /// <returns></returns>
    public NpcFunTemplate getNpcFunData(long npcFunId)
    {
        // A linear search that returns the first row with that id, or null.
        return npcFunTbl.data.Find((NpcFunTemplate e) =>
        {
            return e.npcFunId == npcFunId;
        });
    }


    /// <summary>
    /// 功能资源
    /// </summary>
    /// <param name="npcFunId"></param>
    /// <returns></returns>
    public string getUIString(long npcFunId)
    {
        NpcFunTemplate template = getNpcFunData(npcFunId);
        // An unknown function id gives an empty panel name.
        return template == null ? string.Empty : template.npcRes;
    }

    /// <summary>
    /// 根据npcConfigID 获取配置
    /// </summary>
    /// <param name="npcConfigId"></param>
    /// <returns></returns>
    public NpcTemplate getNpcData(long npcConfigId)
    {
        // A linear search by npcDocId. A miss is logged, and null is still returned.
        NpcTemplate tmpl = npcTbl.data.Find((NpcTemplate e) =>
        {
            return e.npcDocId == npcConfigId;
        });
        if (tmpl == null)
            JZLog.LogError("NpcManager : getting npcTpl by id return null: " + npcConfigId, String.Empty);
        return tmpl;
    }


    /// <summary>
    /// 获取当前功能数据配置
    /// </summary>
    /// <returns></returns>
    public NpcFunction getCurNpcFun()
    {
        // Returns the current NPC's function whose id equals curEventId. Returns null when no NPC
        // is selected or no function matches.
        if (curNpcTemplate != null)
        {
            for (int i = 0; i < curNpcTemplate.npcFunction.Count; ++i)
            {
                if (curNpcTemplate.npcFunction[i].functionId == curEventId)
                {
                    return curNpcTemplate.npcFunction[i];
                }
            }
        }
        return null;
    }


    public bool IsFindNpc()
    {
        return curFindNPC > 0;
    }

    /// <summary>
    /// Config id of the NPC being walked to, where 0 means none. IsFindNpc and getCurNpcAvatar test
    /// whether it is above 0.
    /// </summary>
    private int curFindNPC;

    /// <summary>
    /// 重置数据
    /// </summary>
    public void reset()
    {
        // Only the two dictionaries are cleared; the current target, the clicked NPC and the panel
        // name stay as they are.
        npcData.Clear();
        npcViewDict.Clear();
    }
}
