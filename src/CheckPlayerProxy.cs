/*
 * The network side of the check-player flow. ReqOtherPlayerEquipList and ReqOtherPlayerAllInfo
 * send the given body under the matching request code. While registered, the proxy listens for the
 * two reply codes, adding the listeners in OnRegister and removing them in OnRemove with the same
 * handlers. A successful reply becomes a notification for the mediator. The goods reply is first
 * converted into InvGameItem objects.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class CheckPlayerProxy : Proxy
{
    public static string NAME = "CheckPlayerProxy";

    public CheckPlayerProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        //别人装备
        ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_OTHER_PLAYER_GOODS_RESP, _OnGetOtherPlayerGoodsResp);
        //别人信息
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_GET_OTHER_PLAYER_INFO_RESP, _OnGetOtherPlayerAllInfoResp);
    }
    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOODS_OTHER_PLAYER_GOODS_RESP, _OnGetOtherPlayerGoodsResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_GET_OTHER_PLAYER_INFO_RESP, _OnGetOtherPlayerAllInfoResp);
    }
    void _OnGetOtherPlayerGoodsResp(params object[] args)
    {
        // args[0] is the result code and args[1] is the message. Any nonzero code drops the reply,
        // and no notification is sent.
        if ((int)args[0] == 0)
        {
            NetProtocol.GoodsOtherPlayerGoodsResp player = args[1] as NetProtocol.GoodsOtherPlayerGoodsResp;
            List<InvGameItem> goodslist = new List<InvGameItem>();
            // Each converted goods entry is wrapped in an InvGameItem, keeping the order. An empty
            // goods list still sends an empty list, and the mediator still opens the panel for it.
            foreach (var item in ClientGoodsInfo.fromGoodsInfoLists(player.goods_list))
            {
                InvGameItem temp = new InvGameItem(item);
                goodslist.Add(temp);
            }
            SendNotification(CheckPlayerNotes.CHECKPLAYER_GET_EQUIP_LIST, goodslist);
        }
    }

    void _OnGetOtherPlayerAllInfoResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            NetProtocol.PlayerGetOtherPlayerInfoResp player = args[1] as NetProtocol.PlayerGetOtherPlayerInfoResp;
            SendNotification(CheckPlayerNotes.CHECKPLAYER_GET_OTHER_ALL_INFO, player);
        }
    }

    public void ReqOtherPlayerEquipList(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_OTHER_PLAYER_GOODS_REQ, body);
    }

    public void ReqOtherPlayerAllInfo(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_GET_OTHER_PLAYER_INFO_REQ, body);
    }
}
