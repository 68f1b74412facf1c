/*
 * Bridges the mount soul practice network exchange and PureMVC. TrainMount turns a three-int tuple
 * into a request and sends it, and the registered response listener rebroadcasts the reply as
 * TRAIN_MOUNT_BACK.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;

public class MountTrainProxy : Proxy
{
    public static string NAME = "MountTrainProxy";

    public MountTrainProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.MOUNT_SOUL_PRACTICE_RESP, OnMountSoulPracticeBack);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MOUNT_SOUL_PRACTICE_RESP, OnMountSoulPracticeBack);
    }

    private void OnMountSoulPracticeBack(params object[] args)
    {
        // The response is expected at args[1]; a different type yields null, which is still sent
        // on.
        MountSoulPracticeResp result = args[1] as MountSoulPracticeResp;
        SendNotification("TRAIN_MOUNT_BACK", result);
        ManagerTemplate<MountManager>.instance.UpdateRedForMountSoul();
    }

    public void TrainMount(object data)
    {
        MountSoulPracticeReq req = new MountSoulPracticeReq();
        // data must be a Tuple<int,int,int>; the third value is truncated to a byte, so 300
        // becomes 44.
        var info = (Tuple<int, int, int>)data;
        req.mount_id = info.Item1;
        req.item = info.Item2;
        req.type = (byte)info.Item3;
        ProtocolManager.instance.SendMessage(CommandCode.MOUNT_SOUL_PRACTICE_RESP, req);
    }
}
