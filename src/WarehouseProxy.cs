/*
 * Forwards warehouse requests to the server. MoveToBackpack and ReSort pass the caller's body
 * straight to the protocol manager under their protocol IDs, with no checks here.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;
using JsonFx.Json;

public class WarehouseProxy : Proxy
{
    public static string NAME = "WarehouseProxy";

    public WarehouseProxy()
        : base(NAME)
    {

    }

    public override void OnRegister()
    {
    }

    public void MoveToBackpack(object body)
    {
        ProtocolManager.instance.SendMessage(NetProtocol.Protocol.SM_GOODS_STORE_MOVETO_BAG, body);
    }


    public void ReSort(object body)
    {
        ProtocolManager.instance.SendMessage(NetProtocol.Protocol.SM_GOODS_STORE_SORT, body);
    }
}
