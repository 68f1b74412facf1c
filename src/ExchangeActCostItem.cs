/*
 * Shows one cost entry of an exchange recipe: the goods name, an item slot with the required and
 * owned counts, and a separator sprite chosen by whether the entry is the last one.
 */
using UnityEngine;

public class ExchangeActCostItem : MonoBehaviour {

    public UILabel nItemLable;

    public GameObject icopos;

    public UISprite nAddSp;

    private CommonItemSlot nCostGood;

    public void SetInfo(Config.ComposeGoodsType cfg,bool isLast) {

        // If the goods id has no config, nothing is updated and the entry keeps whatever it showed
        // before.
        Config.Goodscfg item = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.cfgId);

        if (item != null) {
            // The slot is created once and reused on later calls, taking the position and scale of
            // the icopos anchor.
            if (nCostGood == null) {
                nCostGood = ManagerTemplate<UIManager>.instance.createItemSlot(icopos,UIManager.ObjectType.OT_ITEM);
                nCostGood.gameObject.transform.localPosition = icopos.transform.localPosition;
                nCostGood.transform.localScale = icopos.transform.localScale;
            }
            int num = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.cfgId);
            nCostGood.UpdateSlot(cfg.cfgId, null, true, cfg.num, num);

            nItemLable.text = item.name;
            // The last entry gets the JR_dengyu sprite and every other entry gets JR_jia.
            if (isLast) {
                nAddSp.spriteName = "JR_dengyu";
            } else {
                nAddSp.spriteName = "JR_jia";
            }
        }

    }

}
