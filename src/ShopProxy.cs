/*
 * Sends shop network requests through ProtocolManager: a mall list request by type and a goods
 * purchase request.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;

public class ShopProxy : Proxy
{
    public static string NAME = "ShopProxy";
    public ShopProxy() : base(NAME)
    {

    }
    public override void OnRegister()
    {

    }

    public void SentGetChea(int ty)
    {
        // The type is narrowed to a byte, so only values 0–255 pass through unchanged.
        MallShoplistReq req = new MallShoplistReq() { type = (byte)ty };
        ProtocolManager.instance.SendMessage(CommandCode.MALL_SHOPLIST_REQ, req);
    }

    public void buyItem( BuyGoodsReq bgr)
    {
          ProtocolManager.instance.SendMessage(CommandCode.BUY_GOODS_REQ, bgr);
    }
}
