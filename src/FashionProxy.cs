/*
 * Sends costume requests to the server through ProtocolManager, each under its own CommandCode
 * constant. Only GetFashionInfo builds its body. The other three pass on the body they are given
 * unchanged, so the caller must build the request type named in their summaries.
 */
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// Sends the costume requests; FashionMediator handles the info (23002) and hidden (23004)
/// replies.
/// </summary>
public class FashionProxy : Proxy
{
    /// <summary>
    /// Hides Proxy's NAME field, and the constructor passes this string to base.
    /// </summary>
    public new static string NAME = "FashionProxy";

    public FashionProxy() : base(NAME)
    {
    }

    public void GetFashionInfo()
    {
        ProtocolManager.instance.SendMessage(CommandCode.FASHION_INFO_REQ, new FashionInfoReq());
    }

    /// <summary>FashionActiveReq.</summary>
    public void ActiveFashion(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.FASHION_ACTIVE_REQ, body);
    }

    /// <summary>DressFashionReq.</summary>
    public void DressFashion(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.DRESS_FASHION_REQ, body);
    }

    /// <summary>FashionHiddenReq.</summary>
    public void HideOrShowFashion(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.FASHION_HIDDEN_REQ, body);
    }
}
