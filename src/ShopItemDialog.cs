/*
 * Opens the goods purchase dialog: Show looks up the goods config by the params' ID, opens the
 * mall item prefab through UIManager and passes the params to the dialog's Init.
 */
using Config;

public class ShopItemDialog
{
    public ShopItemDialog() { }

    public static void Show(ShopItemDialogParams shopItemDialogParams)
    {
        IShopItemDialog shopItemDialog;
        Goodscfg cfg;
        //商品ID对应的配置信息.
        cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(shopItemDialogParams.GoodsID);
        // An unknown goods ID, or no dialog returned, ends the call without showing anything.
        if (cfg == null)
        {
            return;
        }
        shopItemDialog = ShowInstance(cfg);
        if (shopItemDialog == null)
        {
            return;
        }
        shopItemDialog.Init(shopItemDialogParams);
    }
    private static IShopItemDialog ShowInstance(Goodscfg cfg)
    {
        string prefabPath;
        UnityEngine.GameObject shopItemDialog;

        //后续系列对当前商品处理
        if (cfg.type == 1)
        {
            prefabPath = "UI/Prefab/Mall/ShowItemBuy";
        }
        else
        {
            prefabPath = "UI/Prefab/Mall/ShowItemBuy";
        }

        shopItemDialog = ManagerTemplate<UIManager>.instance.ShowUIPanel(prefabPath, false);
        // The panel's Panel component must implement IShopItemDialog, or the cast throws
        // InvalidCastException.
        return (IShopItemDialog)shopItemDialog.GetComponent<Panel>();
    }
}
