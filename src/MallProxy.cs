using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class MallProxy : Proxy
{
    public static string NAME = "MallProxy";

    public MallProxy() : base(NAME)
    {
    }

    /// <summary>
    /// Type is narrowed to a byte, so only 0 to 255 survive unchanged.
    /// </summary>
    public void MallPageInfoReq(int type)
    {
        MallShoplistReq req = new MallShoplistReq();
        req.type = (byte)type;
        // 46000 and the other numbers below are message ids passed to SocketManager.
        SocketManager.instance.SendMessage(46000, req);
    }

    public void MallBuyReq(MallBuyshopReq req)
    {
        SocketManager.instance.SendMessage(46001, req);
    }

    public override void OnRegister()
    {
    }

    internal void LevelGoodsBuyReq(LevelSaleBuyReq levelSaleBuyReq)
    {
        SocketManager.instance.SendMessage(46011, levelSaleBuyReq);
    }

	internal void QuickBuyReq(QuickBuyReq quickBuyReq)
	{
		SocketManager.instance.SendMessage (46020, quickBuyReq);
	}
}
