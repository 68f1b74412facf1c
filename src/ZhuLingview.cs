/*
 * Shows an item's spirit-infusion state: the level bar, current and next attribute bonuses, and
 * the material and coin cost of the next level. RefreshShow does all of this from the item's
 * config and info, and records whether the player has enough material and coin in public flags.
 * The cost buttons open the material output panel for the material shown or for coin. _oldCfgId
 * decides whether the bar jumps or animates, and OnDisable resets it.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using Config;
using UnityEngine;

public class ZhuLingview : UIViewBase
{
    //注灵按钮镶嵌位置
    public UIButton ZhuLingMetarialButton;
    public UIButton ZhulingMoneyButton;
    //详情滑动条镶嵌位置
    public UISlider slider;
    //注灵原来经验镶嵌位置
    public UILabel ExpLabel;


    //注灵消耗镶嵌位置
    public GameObject zhuLingCost;
    //注灵界面按钮镶嵌位置
    public UIButton zhuLingBtn;
    public UISprite costMeterialSprite;
    public UILabel costMeterialLabel;
    public UISprite costMoneySprite;
    public UILabel costMoneyLabel;
    
    //显示注灵属性增强之前镶嵌位置
    public GameObject popertyShow;
    //当前注灵属性增强镶嵌位置
    public UILabel curPopertyLabel;
    //注灵成为目标属性镶嵌位置
    public UILabel NextPopertyLabel;
    /// <summary>
    /// Set by RefreshShow from the player's coin and item count against the cost of the next level.
    /// </summary>
    public bool isMoneyEnough;
    public bool isMesterialEnough;
    /// <summary>
    /// Costs of the next level, taken from the first entry of the matching cost row.
    /// </summary>
    private int moneyCost;
    private int metiralCost;
    // Use this for initialization
    void Awake()
    {   //注灵按钮镶嵌位置
        Pool.GetComponent<UIEventListener>(ZhuLingMetarialButton).onClick = OnClickZhuLingMetarialButton;
        Pool.GetComponent<UIEventListener>(ZhulingMoneyButton).onClick = OnClickZhulingMoneyButton;
    }


    void OnClickZhulingMoneyButton(GameObject go)
    {
        int id = ConfigGroup.CURRENCY_GOODS_ID_COIN;
        // funEx "4" and the panel path are passed to the output panel as close parameters.
        CloseParam p = new CloseParam() { name = "UI/Prefab/Craft/CraftPanel2", funEx = 4.ToString() };
        TipsManager.ShowMaterialOutPutPanel(id, p);
    }

    //点击注灵材料按钮
    void OnClickZhuLingMetarialButton(GameObject go)
    {
        // The material id is read back from the sprite name, which RefreshShow sets to the cost
        // item's cfgId, so this button depends on a prior refresh.
        int id = System.Convert.ToInt32(costMeterialSprite.spriteName);
        CloseParam p = new CloseParam() { name = "UI/Prefab/Craft/CraftPanel2", funEx = 4.ToString() };
        TipsManager.ShowMaterialOutPutPanel(id, p);
    }

    //刷新显示镶嵌
    public void RefreshShow(InvGameItem item)
    {
        
        if (item != null)
        {      
            // A new config id (or the first refresh after disable) sets the bar instantly; the
            // same item animates over 0.5 s, e.g. level 3 of 10 moves to 0.3.
            if (_oldCfgId != item.mitemcfg.id)
            {
                this.slider.value = (float)item.miteminfo.spirit_lv / (float)item.mitemcfg.maxSpiritNum;
                _oldCfgId = item.mitemcfg.id;
            }
            else
            {
                this.slider.MoveToByTime((float)item.miteminfo.spirit_lv / (float)item.mitemcfg.maxSpiritNum, true, 0.5f, false);
            }
            ExpLabel.text = item.miteminfo.spirit_lv + "/" + item.mitemcfg.maxSpiritNum;
            string curPoperty = string.Empty;
            string nextPoperty = string.Empty;

            List<SpiritAttrEffect>  curspiritList = ManagerTemplate<CraftManager>.instance.GetCraftSpirtiCfg(item.mitemcfg.id, item.miteminfo.spirit_lv);
            for (int i = 0; i < curspiritList.Count; i++)
            {
                // Each line is the localized attribute name followed by its value; the current
                // level's bonuses are always listed.
                curPoperty += OTManager.Get("property_" + curspiritList[i].addAttr) + curspiritList[i].num + "\n";
            }

            // At max level the next-level text is a fixed message and the label is moved up;
            // otherwise the bonuses of level + 1 are listed.
            if (item.miteminfo.spirit_lv >= item.mitemcfg.maxSpiritNum)
            {
                nextPoperty = "注灵已满级";
                NextPopertyLabel.gameObject.transform.localPosition = new Vector3(31f, -142f, 0f);
            }
            else
            {
                NextPopertyLabel.gameObject.transform.localPosition = new Vector3(31, -169, 0);
                List<SpiritAttrEffect> nextspiritList = ManagerTemplate<CraftManager>.instance.GetCraftSpirtiCfg(item.mitemcfg.id, item.miteminfo.spirit_lv + 1);
                for (int i = 0; i < nextspiritList.Count; i++)
                {
                    nextPoperty += OTManager.Get("property_" + nextspiritList[i].addAttr) + nextspiritList[i].num + "\n";
                }
            }
          

            curPopertyLabel.text = ColorConst.colorStringA + curPoperty + "[-]";
            NextPopertyLabel.text = ColorConst.colorString06 + nextPoperty + "[-]";



            SpiritCostData spiritCost = ManagerTemplate<CraftManager>.instance.GetSpiritCost(item.mitemcfg.innerLevel,
            item.mitemcfg.level, item.mitemcfg.color);
            string colorStr = string.Empty;
            if (spiritCost != null)
            {

                // The cost row for the next level is index level + 1 below max; at max the current
                // level's row is used, e.g. level 3 of 10 reads index 4.
                int peatenNum = item.miteminfo.spirit_lv < item.mitemcfg.maxSpiritNum ? 1 : 0;

                for (int j = 0; j < spiritCost.costGoods.Count; ++j)
                {
                    // Only the first goods entry of a matching row is used; if no row matches, the
                    // sprite, label and flag keep their old values.
                    if (spiritCost.costGoods[j].index == item.miteminfo.spirit_lv + peatenNum)
                    {
                        costMeterialSprite.spriteName = spiritCost.costGoods[j].spiritCostGoods[0].cfgId.ToString();
                        metiralCost = spiritCost.costGoods[j].spiritCostGoods[0].num;
                        isMesterialEnough = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(spiritCost.costGoods[j].spiritCostGoods[0].cfgId) >= metiralCost;
                        // Enough material shows the count in colorStringA; too little shows it in
                        // colorString07, followed by "/needed".
                        colorStr = isMesterialEnough == true ? ColorConst.colorStringA : ColorConst.colorString07;

                        costMeterialLabel.text = (colorStr + ManagerTemplate<ItemManager>.instance.SpecifyItemCount(spiritCost.costGoods[j].spiritCostGoods[0].cfgId) + ColorConst.colorStringA
                                                    + "/" + spiritCost.costGoods[j].spiritCostGoods[0].num);

                    }
                }

                for (int i = 0; i < spiritCost.costCurrency.Count; ++i)
                {
                    if (spiritCost.costCurrency[i].index == item.miteminfo.spirit_lv + peatenNum)
                    {                        
                        moneyCost = spiritCost.costCurrency[i].spiritCostCurrency[0].num;
                        // The coin check is >=, so having exactly the cost counts as enough,
                        // unlike the strengthen page's <= check.
                        isMoneyEnough = PlayerManager.me.coin >= moneyCost;
                        colorStr = isMoneyEnough == true ? ColorConst.colorStringA : ColorConst.colorString07;
                        costMoneyLabel.text = colorStr + spiritCost.costCurrency[i].spiritCostCurrency[0].num.ToString() + "[-]";
                    }
                }
            }
        }

    }

    void OnDisable()
    {
        // Forgetting the config id makes the next RefreshShow set the bar instantly instead of
        // animating from a stale value.
        this._oldCfgId = -1;
    }
    public void SetInfo()
    {

    }

    /// <summary>
    /// Config id of the last item shown; -1 means none since the view was last disabled.
    /// </summary>
    int _oldCfgId = -1;
}
