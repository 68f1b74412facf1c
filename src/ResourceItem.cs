/*
 * Shows a resource icon, a colour background from InvGameItem.GetColorSprite and an amount scaled
 * by a multiplier. The two setters differ only in their input type and in which goods-config
 * sprite they use for the icon.
 */
using UnityEngine;

public class ResourceItem : MonoBehaviour {

	public UISprite spIcon;
	public UISprite colorBg;
	public UILabel txtCount;
	
	public void SetCurrencyData(NetProtocol.CurTypeNum cfg,int rate) {
	
		// The shown count is num times rate, so 50 with rate 2 shows 100.
		txtCount.text = (cfg.num*rate).ToString();
        Config.Goodscfg cfg2 = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.type);
        // Currency uses panelResId for its icon, while SetGoodsData uses icon.
        spIcon.spriteName = cfg2.panelResId;
		colorBg.spriteName = InvGameItem.GetColorSprite(cfg2);
	}
    public void SetGoodsData(NetProtocol.FindBackTypeNumIsBind cfg, int rate)
    {

        txtCount.text = (cfg.num * rate).ToString();
        
        Config.Goodscfg cfg2 = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.type);
        spIcon.spriteName = cfg2.icon;
        colorBg.spriteName = InvGameItem.GetColorSprite(cfg2);
    }
	
}
