/*
 * Turns engine events and server responses into town notifications and sends town requests.
 * OnRegister subscribes handlers that forward level, player info, skill and scene-entered events
 * as TownNotes notifications, and that handle two scene-change responses. OnRemove drops the
 * level, info, skill and both protocol subscriptions. TownModule registers the proxy when loading
 * a map and removes it on dispose.
 */
using PrireLin.Interfaces;
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class TownProxy : Proxy
{
    public static string NAME = "TownProxy";
    public TownProxy() : base(NAME) { }

    public override void OnRegister()
    {
        //监听内部角色信息变化广播
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_PLAYER_LV", updatePlayerlv);
        EventManager.instance.AddEventListener(PlayerManager.instance, "UPDATE_PLAYER_INFO", updatePlayerInfo);

        EventManager.instance.AddEventListener(EventManager.instance, "EQUIP_SKILL_UPDATE", refreshSkillIcon);

        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", _UpdateMapName);

        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_PLAYER_CHANGE_SCENE_RESP, _OnChangeSceneTrigger);

        //切换地图通知
        ProtocolManager.instance.AddProtocolListent(CommandCode.CHANGE_SCENE_RESP, OnFlyToCurrentSceneTarget);
    }

    private void OnFlyToCurrentSceneTarget(params object[] args)
    {
        // args[0] is the result code, 0 for success, and args[1] must be a ChangeSceneResp;
        // otherwise nothing happens.
        if ((int) args[0] != 0) return;
        ChangeSceneResp proxy = args[1] as ChangeSceneResp;
        if(proxy == null) return;

        PlayerManager.instance.SceneUnLock();
        
        // Task arrival and treasure tips run later through DelayCallManager with delay argument
        // 10, while the teleport effect below shows at once.
        DelayCallManager.Instance().AddDelay((msgArg) =>
        {
            if (TaskManager.instance.IsInTask())
            {
                // When a task is active, the player first turns to any NPC being sought, then the
                // task is told the position was reached.
                if (NpcManager.instance.IsFindNpc())
                {
                    NpcManager.instance.FaceToNpc();
                }
                TaskManager.instance.OnArrivedPosition();
            }

            NewActivityManager.instance.ShowTreasureTips();
            return;
        }, null, 10);
        Facade.Instance.SendNotification("SHOW_PLAYER_ANIMATION_TIPS", "Animation/Effect/PK_delivery_effects/PK_delivery_animation");
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_PLAYER_LV", updatePlayerlv);
        EventManager.instance.RemoveEventListener(PlayerManager.instance, "UPDATE_PLAYER_INFO", updatePlayerInfo);

        EventManager.instance.RemoveEventListener(EventManager.instance, "EQUIP_SKILL_UPDATE", refreshSkillIcon);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_PLAYER_CHANGE_SCENE_RESP, _OnChangeSceneTrigger);
        
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CHANGE_SCENE_RESP, OnFlyToCurrentSceneTarget);
    }

    //等级变化刷新界面
    private void updatePlayerlv(params object[] args)
    {
        this.SendNotification(TownNotes.TOWN_UPDATE_PLAYER_LV);
    }

    //角色信息变化修改界面显示
    private void updatePlayerInfo(params object[] args)
    {
        this.SendNotification(TownNotes.TOWN_PLAYER_INFO_UPDATE);
    }

    //刷新技能装备
    private void refreshSkillIcon(params object[] args)
    {
        this.SendNotification(TownNotes.TOWN_SKILL_ICON_UPDATE);
    }
    
    private void _UpdateMapName(params object[] args)
    {
        this.SendNotification(TownNotes.TOWN_MAP_NAME_UPDATE);
    }

    private void _OnChangeSceneTrigger(params object[] args)
    {
        // Non-zero result codes are ignored, which leaves the waiting flag as it was.
        if ((int)args[0] == 0)
        {
            MapPlayerChangeSceneResp vo = args[1] as MapPlayerChangeSceneResp;
            // Clears the wait flag and marks a scene change before moving to the new map id,
            // refreshing the UI and resetting the scene.
            PlayerManager.instance.IsScengLockWaitingForResponse = false;
            MapSceneManager.SetChangingScene(true);

            MapSceneManager.curMapID = vo.scene_id;
            UIManager.instance.UpdateUIPanel();
            MapSceneManager.instance.resetScene();
            PlayerManager.me.x = vo.x;
            PlayerManager.me.y = vo.y;
            // LoadScene fires last, after the map id and player position are set, with the facing
            // direction passed as a short.
            StateMachine.Instance.Event("LoadScene", vo.scene_id, (short)vo.dir, false);
        }
    }

    public void EnterScene()
    {
        // The map enter request carries no body.
        ProtocolManager.instance.SendMessage(CommandCode.MAP_ENTER_REQ, null);
    }

    public void ReqOncePushPanle(object body)
    {
        // The body is passed to the protocol layer unchanged.
        ProtocolManager.instance.SendMessage(CommandCode.PANEL_BUTTON_PUSH_REQ, body);
    }

    public void transferPlayer(Vector2 pos)
    {
    }

}
