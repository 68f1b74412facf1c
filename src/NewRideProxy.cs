/*
 * Bridges the mount network messages and the PureMVC notification system. While registered, it
 * listens for mount list and up/down replies and re-sends successful ones as notifications. For
 * up/down replies, it first writes the new status and operation type into MountManager's cached
 * info. Its public methods send mount info, up/down, practice and skill requests to the server.
 */
#region

using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

#endregion

public class NewRideProxy : Proxy
{
    public static string NAME = "NewRideProxy";

    public NewRideProxy(): base(NAME)
    {
    }

    override public void OnRegister()
    {
		// Only these two reply ids are registered here, and OnRemove drops the same pair.
		ProtocolManager.AddListener((int)ProtoId.PID_MOUNT_RES_LIST, rideInfoResp);
		ProtocolManager.AddListener((int)ProtoId.PID_MOUNT_UP_DOWN_RES, rideUpDownResp);
    }

    override public void OnRemove()
    {
		ProtocolManager.RemoveListener((int)ProtoId.PID_MOUNT_RES_LIST, rideInfoResp);
		ProtocolManager.RemoveListener((int)ProtoId.PID_MOUNT_UP_DOWN_RES, rideUpDownResp);
    }

    protected void rideInfoResp(params object[] args)
    {
        // args[0] holds the result code, and only 0 forwards the payload in args[1].
        int result = (int)args[0];
        if (0 == result)
        {
			var mountinfo = args[1] as MountGetResp;
			SendNotification("NEW_MOUNT_GET_INFO_COMP", mountinfo);
        }
    }

    protected void rideUpDownResp(params object[] args)
    {
        int result = (int)args[0];
        if (0 == result)
        {
			var resp = args[1] as MountUpDownResp;
            // The notification is sent only when cached mount info exists, so listeners see status
            // and oper_type already updated.
            if(null != ManagerTemplate<MountManager>.instance.MountInfo)
            {
                ManagerTemplate<MountManager>.instance.MountInfo.status = resp.status;
                ManagerTemplate<MountManager>.instance.MountInfo.oper_type = resp.oper_type;
            	SendNotification("NEW_MOUNT_UP_DOWN_COMP", resp);
            }
        }
    }

    protected void rideClickUpResp(params object[] args)
    {
        int result = (int)args[0];
        if (0 == result)
        {
            MountPracticeResp resp = args[1] as MountPracticeResp;
            SendNotification("NEW_MOUNT_PRACTICE_COMP", resp);
        }
    }
    
    public void rideInfo(MountGetReq rq)
    {
		ProtocolManager.instance.SendMessage((int)ProtoId.PID_MOUNT_GET_REQ, rq);
    }

    public void rideUpDown_Will(MountUpDownWillingReq re)
    {
		ProtocolManager.instance.SendMessage((int)ProtoId.PID_MOUNT_UP_DOWN_WILLING_REQ, re);
    }

    public void rideUpDown_Real(MountUpDownRealReq re)
    {
		ProtocolManager.instance.SendMessage((int)ProtoId.PID_MOUNT_UP_DOWN_REQ, re);
    }

    public void rideClickUp(MountPracticeReq re)
    {
        // Plays the operation sound when the request is sent, without waiting for a reply.
        ProtocolManager.instance.SendMessage((int)ProtoId.PID_MOUNT_PRACTICE_REQ, re);
        MusicManager.instance.craftOperateSuccessMusic();
    }

    public void rideSkillUp(byte b)
    {
        var req = new MountSkillPracticeReq();
        // The byte argument is sent as the skill practice type.
        req.type = b;
        ProtocolManager.instance.SendMessage((int)ProtoId.PID_MOUNT_SKILL_PRACTICE_REC, req);
    }
}
