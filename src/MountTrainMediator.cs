/*
 * Keeps the mount panel's train page in step with training results and resource changes. PureMVC
 * notifications carry either a practice response (TRAIN_MOUNT_BACK) or a mount config id
 * (TRAIN_MOUNT_VIEW_UPDATE). Event-manager callbacks for player info and backpack changes refresh
 * the materials. Each path forwards an UpdateType and its payload to the TrainPageView part of the
 * panel. Listeners are added in OnRegister and removed in OnRemove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using NetProtocol;

public class MountTrainMediator : Mediator
{
    public static string NAME = "MountTrainMediator";

    private TrainPageView _UI;

    public MountTrainMediator(object data)
        : base(NAME)
    {
       
    }

    private int lastUpdateMountId = new int();

    public override IList<string> ListNotificationInterests()
    {
        List<string> retVal = new List<string>();

        retVal.Add("TRAIN_MOUNT_BACK");
        retVal.Add("TRAIN_MOUNT_VIEW_UPDATE");

        return retVal;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "TRAIN_MOUNT_BACK":
                {
                    UpdateTrainMountView(notification.Body as MountSoulPracticeResp);
                    break;
                }
            case "TRAIN_MOUNT_VIEW_UPDATE":
                {
                    // The body must be a boxed int here, because any other type throws on the
                    // unbox cast.
                    UpdateTrainMountView((int)notification.Body);
                    break;
                }
        }
    }

    /// <summary>
    /// Looks up the soul data for the config id and sends it as UpdateInfoData; nothing happens
    /// while getPanel returns null.
    /// </summary>
    private void UpdateTrainMountView(int mountCfgId)
    {
        MountSoulData data = ManagerTemplate<MountManager>.instance.getMountTrainSoulData(mountCfgId);
        if(MountPanel != null)
        {
            MountPanel.UpdatePart<TrainPageView>(TrainPageView.UpdateType.UpdateInfoData, data);
        }
    }

    private void UpdateTrainMountView(MountSoulPracticeResp mountSoulPracticeResp)
    {
        if (MountPanel != null)
        {
            MountPanel.UpdatePart<TrainPageView>(TrainPageView.UpdateType.UpdateTrainData, mountSoulPracticeResp);
        }
    }

    /// <summary>
    /// The signature matches the event-manager callback, so the args are ignored and only a
    /// material refresh is requested.
    /// </summary>
    private void UpdateTrainMaterail(params object[] args)
    {
        if (MountPanel != null)
        {
            MountPanel.UpdatePart<TrainPageView>(TrainPageView.UpdateType.UpdateMaterail);
        }
    }

    /// <summary>
    /// Listens for player info and backpack events. It then builds a GameEventNeedNotify for
    /// UPDATE_PLAYER_INFO on this mediator, with the gold and bind_gold int properties, and hands
    /// it to PlayerManager.
    /// </summary>
    public override void OnRegister()
    {
        EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", UpdateTrainMaterail);
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", UpdateTrainMaterail);

        GameEventNeedNotify gameEventNeedNotify = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        gameEventNeedNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.gold);
        gameEventNeedNotify.addIntProp(PlayerProperty.IntPropertyUpdateType.bind_gold);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(gameEventNeedNotify);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", UpdateTrainMaterail);
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", UpdateTrainMaterail);
    }

    /// <summary>
    /// Resolved on every access, so each update uses whatever panel getPanel currently returns for
    /// the mount prefab path.
    /// </summary>
    private Panel MountPanel
    {
        get { return UIManager.instance.getPanel("UI/Prefab/Mount/MountPanel"); }
    }
}
