using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// Sends the gem requests (eat stone, lock/unlock); the changed stones come back through the
/// goods updates that ItemManager applies.
/// </summary>
public class GemProxy : Proxy
{
    public new static string NAME = "GemProxy";

    public GemProxy() : base(NAME)
    {
    }

    public void ReqtoEatGem(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_EAT_STONE_REQ, body);
    }

    public void ReqtoLockGem(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_STONE_LOCK_OPERATION_REQ, body);
    }
}
