/*
 * Sends mall network requests through SocketManager. Each method pairs one request message with
 * its command code. The page request builds its message from a shop type number.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class MallProxy : Proxy
{
    public static string NAME = "MallProxy";

    public MallProxy() : base(NAME)
    {
    }

    public void MallPageInfoReq(int type)
    {
        MallShoplistReq req = new MallShoplistReq();
        // The shop type is narrowed to a byte, so only values 0 to 255 reach the server unchanged.
        req.type = (byte)type;
        // MALL_SHOPLIST_REQ and the other codes below are message ids passed to SocketManager.
        SocketManager.instance.SendMessage(CommandCode.MALL_SHOPLIST_REQ, req);
    }

    public void MallBuyReq(MallBuyshopReq req)
    {
        SocketManager.instance.SendMessage(CommandCode.MALL_BUYSHOP_REQ, req);
    }

    public override void OnRegister()
    {
    }

    internal void LevelGoodsBuyReq(LevelSaleBuyReq levelSaleBuyReq)
    {
        SocketManager.instance.SendMessage(CommandCode.LEVEL_SALE_BUY_REQ, levelSaleBuyReq);
    }

	internal void QuickBuyReq(QuickBuyReq quickBuyReq)
	{
		SocketManager.instance.SendMessage (CommandCode.QUICK_BUY_REQ, quickBuyReq);
	}
}
