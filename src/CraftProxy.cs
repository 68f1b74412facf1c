/*
 * Turns each forging action into one server message: every public method forwards its body
 * unchanged to ProtocolManager under a fixed command code, and CraftCommand chooses the method.
 * Only the compose and evolution replies are listened for here. They are added in OnRegister and
 * removed in OnRemove with the same handler methods, so each listener added is also taken off.
 */
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// Sends the forging requests to the server; the replies are handled by CraftManager
/// (strengthen, chances, decomposition exp, spirit), CraftMediator (transfer, reroll) and here
/// (compose, which ends in CRAFT_MERGE_DONE, and evolution, in CRAFT_EVOLUTON_DONE).
/// </summary>
public class CraftProxy : Proxy
{
    /// <summary>
    /// The new modifier hides the base NAME; the constructor and CraftCommand both use this value
    /// as the registration key.
    /// </summary>
    public new static string NAME = "CraftProxy";

    public CraftProxy() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        // These listeners exist only while the proxy is registered, so replies that arrive before
        // registration or after removal reach neither handler.
        ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_COMPOSE_GOODS_RESP, OnComposeResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_GRADUALE_GOODS_RESP, OnGradualeResp);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOODS_COMPOSE_GOODS_RESP, OnComposeResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOODS_GRADUALE_GOODS_RESP, OnGradualeResp);
    }

    /// <summary>GoodsComposeGoodsResp: status 0 is a finished compose.</summary>
    private void OnComposeResp(params object[] args)
    {
        // args[0] is checked first and must be 0; otherwise the method returns before args[1] is
        // read. The reply's own status must also be 0 before CRAFT_MERGE_DONE goes out.
        if ((int)args[0] != 0) return;
        GoodsComposeGoodsResp resp = args[1] as GoodsComposeGoodsResp;
        if (resp != null && resp.status == 0)
        {
            SendNotification(SystemCommand.CRAFT_MERGE_DONE);
        }
    }

    /// <summary>GoodsGradualeGoodsResp: result 0 is an evolved piece (CRAFT_EVOLUTON_DONE shows the evolution page anew).</summary>
    private void OnGradualeResp(params object[] args)
    {
        GoodsGradualeGoodsResp resp = args[1] as GoodsGradualeGoodsResp;
        // Here args[1] is cast before args[0] is tested. A reply of another type gives null, which
        // blocks the notification just as a non-zero status or result does.
        if ((int)args[0] == 0 && resp != null && resp.result == 0)
        {
            SendNotification(SystemCommand.CRAFT_EVOLUTON_DONE);
        }
    }

    public void Compose(object body)
    {
        // The body is sent as given; CraftPageCompose builds it as a GoodsComposeGoodsReq with
        // compose_num 1.
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_COMPOSE_GOODS_REQ, body);
    }

    public void SpiritUse(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_SPIRIT_USE_REQ, body);
    }

    /// <summary>
    /// The methods from here on differ only in their command code, and none of them has a reply
    /// handler in this class.
    /// </summary>
    public void Strengthen(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_STRENGTHEN_EQUIP_REQ, body);
    }

    public void BuyStrengthenChance(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_BUY_STRENGTHEN_NUM_REQ, body);
    }

    public void Decompose(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_DECOMPOSE_REQ, body);
    }

    public void Graduale(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_GRADUALE_GOODS_REQ, body);
    }

    public void RandomSpecialEffect(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.EQUIP_SPECIAL_EFFECT_RANDOM_REQ, body);
    }

    public void ChangeSpecialEffect(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.EQUIP_SPECIAL_EFFECT_CHANGE_REQ, body);
    }

    public void StrengthenExtend(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.EQUIP_STRENGTHEN_EXTEND_REQ, body);
    }

    public void Replace(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.EQUIP_REPLACE_REQ, body);
    }

    public void AttrExtend(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.EQUIP_ATTR_EXTEND_REQ, body);
    }

    public void StrengthenLoc(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_STREN_LOC_REQ, body);
    }
}
