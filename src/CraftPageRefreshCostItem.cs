/*
 * Shows one cost line for a CfgReplace entry, either a currency or a goods item, and reports
 * whether the player can pay it. SetInfo takes types 1 to 4: refresh currency, refresh goods,
 * transfer currency and transfer goods, each reading its own cost list from the config. Within
 * that list it picks the first entry the player can afford, or the first entry when none is
 * affordable. It then sets the icon, the colored amount text and the returned flag. The material
 * button opens a material source panel for the goods that are shown.
 */
using UnityEngine;
using System;
using Config;

public class CraftPageRefreshCostItem : MonoBehaviour 
{
    public UILabel nValuetxt;

    public UISprite nCostCurrencySp;//货币
    public UISprite nCostGoodsSp; // 道具

    public UIButton BaptizeOrTransferMetarialButton;

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(BaptizeOrTransferMetarialButton).onClick = OnClickBaptizeMetarialButton;
    }

    // Quick Passway
    void OnClickBaptizeMetarialButton(GameObject go)
    {
        // The goods sprite name is parsed as the material id; Convert.ToInt32 throws for a name
        // that is not a number.
        int id = Convert.ToInt32(nCostGoodsSp.spriteName); CloseParam cp = new CloseParam();
		
		cp.name = "UI/Prefab/Craft/CraftPanel2";
		cp.funEx = ((int)CloseParam.OpenType.CraftPanel).ToString();

        TipsManager.ShowMaterialOutPutPanel(id ,cp);
    }

    /// <summary>
    /// Returns false when cfg is null, when type is not 1 to 4, or when the chosen list is empty;
    /// those cases also leave the icon and text unchanged.
    /// </summary>
    public bool SetInfo(int type, CfgReplace cfg)
    {
        bool move = false;
        if (cfg != null)
        {
            // 洗练货币
            if (type == 1)
            {
                if (cfg.replaceCurrencyCost.Count > 0)
                {
                    // Defaults to the first entry so a cost is still shown when nothing is
                    // affordable.
                    int index = 0;
                    // Example: for costs [currency A 100, currency B 10], holding 50 A and 20 B
                    // stops at index 1; holding 50 A and 5 B passes no entry, and index stays 0.
                    for (int i = 0; i < cfg.replaceCurrencyCost.Count; i++)
                    {
                        int costValue = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(cfg.replaceCurrencyCost[i].type);
                        if (costValue >= cfg.replaceCurrencyCost[i].value)
                        {
                            index = i;
                            break;
                        }
                    }
                    nCostCurrencySp.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(cfg.replaceCurrencyCost[index].type);
                    nCostCurrencySp.gameObject.SetActive(true);
                    nCostGoodsSp.gameObject.SetActive(false);

                    int ownValue = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(cfg.replaceCurrencyCost[index].type);
                    string ownTxt = (ownValue < cfg.replaceCurrencyCost[index].value) ? ColorConst.colorString07 : ColorConst.colorStringA;

                    // The flag repeats the color test: it is true only when the player holds at
                    // least the required value.
                    move = (ownValue < cfg.replaceCurrencyCost[index].value) ? false : true;

                    // Currency lines show only the required amount, colored by whether it is
                    // affordable.
                    nValuetxt.text = ownTxt + cfg.replaceCurrencyCost[index].value;
                }
            }
            // 洗练道具
            else if (type == 2)
            {
                if (cfg.replaceGoodsCost.Count > 0)
                {
                    int index = 0;
                    for (int i = 0; i < cfg.replaceGoodsCost.Count; i++)
                    {
                        int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.replaceGoodsCost[i].goodsId);

                        if (count >= cfg.replaceGoodsCost[i].value)
                        {
                            index = i; break;
                        }
                    }

                    Goodscfg gs = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.replaceGoodsCost[index].goodsId);
                    // A missing goods config leaves the previous icon showing, but the text and
                    // flag are still updated.
                    if (gs != null)
                    {
                        ManagerTemplate<AniResManager>.instance.SetItemIcon(nCostGoodsSp, gs.icon);
                        nCostGoodsSp.gameObject.SetActive(true);
                        nCostCurrencySp.gameObject.SetActive(false);
                    }
                    //背包是全部背包
                    int ownCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.replaceGoodsCost[index].goodsId);
                    // Goods lines show owned/required: owning 3 of 5 gives the owned count in
                    // colorString07, then "/5" in colorStringA.
                    string txt = (ownCount >= cfg.replaceGoodsCost[index].value) ? ColorConst.colorStringA : ColorConst.colorString07;

                    move = (ownCount >= cfg.replaceGoodsCost[index].value) ? true : false;

                    nValuetxt.text = txt + ownCount + ColorConst.colorStringA + "/" + cfg.replaceGoodsCost[index].value;
                }
            }
            // 转移货币
            else if (type == 3)
            {
                // Transfer costs repeat the refresh logic on extendCurrencyCost and
                // extendGoodsCost.
                if (cfg.extendCurrencyCost.Count > 0)
                {
                    int index = 0;
                    for (int i = 0; i < cfg.extendCurrencyCost.Count; i++)
                    {
                        int costValue = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(cfg.extendCurrencyCost[i].type);
                        if (costValue >= cfg.extendCurrencyCost[i].value)
                        {
                            index = i;
                            break;
                        }
                    }
                    nCostCurrencySp.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(cfg.extendCurrencyCost[index].type);
                    nCostCurrencySp.gameObject.SetActive(true);
                    nCostGoodsSp.gameObject.SetActive(false);

                    int ownValue = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(cfg.extendCurrencyCost[index].type);
                    string ownTxt = (ownValue < cfg.extendCurrencyCost[index].value) ? ColorConst.colorString07 : ColorConst.colorStringA;

                    move = (ownValue < cfg.extendCurrencyCost[index].value) ? false : true;

                    nValuetxt.text = ownTxt + cfg.extendCurrencyCost[index].value;
                }
            }
            //转移道具
            else if (type == 4)
            {
                if (cfg.extendGoodsCost.Count > 0)
                {
                    int index = 0;
                    for (int i = 0; i < cfg.extendGoodsCost.Count; i++)
                    {
                        int count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.extendGoodsCost[i].goodsId);

                        if (count >= cfg.extendGoodsCost[i].value)
                        {
                            index = i; break;
                        }
                    }

                    Goodscfg gs = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.extendGoodsCost[index].goodsId);
                    if (gs != null)
                    {
                        ManagerTemplate<AniResManager>.instance.SetItemIcon(nCostGoodsSp, gs.icon);
                        nCostGoodsSp.gameObject.SetActive(true);
                        nCostCurrencySp.gameObject.SetActive(false);
                    }
                    //背包是全部背包
                    int ownCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.extendGoodsCost[index].goodsId);
                    string txt = (ownCount >= cfg.extendGoodsCost[index].value) ? ColorConst.colorStringA : ColorConst.colorString07;

                    move = (ownCount >= cfg.extendGoodsCost[index].value) ? true : false;

                    nValuetxt.text = txt + ownCount + ColorConst.colorStringA + "/" + cfg.extendGoodsCost[index].value;
                }
            }
        }

        return move;
    }
}
