using System;
using PureMVC.Patterns;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using NetProtocol;

/// <summary>
/// Sends the mount equipment requests. No code in the client names their message numbers, so the
/// number is the one the protocol table ([Cmd]) registers for the request type; the changed
/// equipment comes back as GoodsMountEquipUpdateResp, which ItemManager applies.
/// </summary>
public class NewMountEquipProxy : Proxy
{
    public new static string NAME = "NewMountEquipProxy";

    public NewMountEquipProxy() : base(NAME)
    {
    }

    public void PutOnMountEquip(MountPutOnEquipReq req)
    {
        Send(req);
    }

    public void TakeOffMountEquip(MountTakeOffEquipReq req)
    {
        Send(req);
    }

    private static void Send(object req)
    {
        int code = CodeOf(req.GetType());
        if (code == 0)
        {
            JZLog.LogError("NewMountEquipProxy: no message number registered for " + req.GetType().Name);
            return;
        }
        ProtocolManager.instance.SendMessage(code, req);
    }

    private static int CodeOf(Type reqType)
    {
        foreach (Type type in typeof(NewMountEquipProxy).Assembly.GetTypes())
        {
            CmdAttribute cmd = Attribute.GetCustomAttribute(type, typeof(CmdAttribute)) as CmdAttribute;
            if (cmd != null && cmd.reqType == reqType) return cmd.code;
        }
        return 0;
    }
}
