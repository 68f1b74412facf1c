/*
 * Shows one compose recipe and sends a single compose request for it. UpdatePage stores the recipe
 * in mRecipe, which PreparePage, ComposeDone and the button handler reuse; until a recipe has been
 * passed in once, those three do nothing with a recipe. Owned counts and the maximum are read from
 * CraftManager and ItemManager on each refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// The compose page of the forging panel: the recipe menu, the chosen recipe's product and
/// materials (owned/needed), and the compose button, which sends GoodsComposeGoodsReq.
/// </summary>
public class CraftPageCompose : UIViewBase
{
    public CraftComposeMenu composeMenu;
    public CommonItemSlot productSlot;
    public List<CommonItemSlot> materialSlots;
    public List<UILabel> materialLabels;
    public UILabel txtMaxNum;
    public UIButton btnCompose;

    private Composecfg mRecipe;

    void Awake()
    {
        // The handler is set once, but it reads mRecipe at click time, so it acts on the latest
        // recipe shown.
        if (btnCompose != null) UIEventListener.Get(btnCompose.gameObject).onClick = OnClickCompose;
    }

    public void PreparePage()
    {
        if (!gameObject.activeInHierarchy) gameObject.SetActive(true);
        if (composeMenu != null) composeMenu.UpdateMenu();
        // The last chosen recipe is drawn again, so owned counts are current when the page
        // reopens.
        if (mRecipe != null) UpdatePage(mRecipe);
    }

    public void UpdatePage(Composecfg recipe)
    {
        mRecipe = recipe;
        // Only the first goods entry of the first compose group is shown as the product; if either
        // list is empty, the slot keeps what it showed before.
        if (productSlot != null && recipe.composeGoods != null && recipe.composeGoods.Count > 0
            && recipe.composeGoods[0].goodsList != null && recipe.composeGoods[0].goodsList.Count > 0)
        {
            ComposePackageGoodsList product = recipe.composeGoods[0].goodsList[0];
            productSlot.UpdateCommonItemSlot(product.id, product.num, true);
        }
        List<RecipeMeterial> materials = ManagerTemplate<CraftManager>.instance.CollectRecipeMeterial(recipe);
        // Slots past the material count are hidden, and materials past the slot count are not
        // shown. For example, with 5 slots and 3 materials, slots 0 to 2 are filled and slots 3
        // and 4 are hidden.
        for (int i = 0; materialSlots != null && i < materialSlots.Count; i++)
        {
            bool show = i < materials.Count;
            materialSlots[i].gameObject.SetActive(show);
            if (!show) continue;
            ComposeGoodsType m = materials[i].MeterialItem;
            // The slot gets -1 as its count, because the owned and needed numbers go in the label
            // instead.
            materialSlots[i].UpdateCommonItemSlot(m.cfgId, -1, true);
            if (materialLabels != null && i < materialLabels.Count)
            {
                int own = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(m.cfgId);
                // Owned is colored with colorStringA when it covers the need and with
                // colorString07 otherwise. For example, owning 2 of a needed 5 gives the 07 color
                // followed by "2[-]/5", where [-] ends the color.
                materialLabels[i].text = (own >= m.num ? ColorConst.colorStringA : ColorConst.colorString07) + own + "[-]/" + m.num;
            }
        }
        // A negative maximum is shown as 0.
        if (txtMaxNum != null) txtMaxNum.text = Mathf.Max(0, ManagerTemplate<CraftManager>.instance.CalMaxComposeNum(recipe)).ToString();
    }

    /// <summary>After a successful compose the owned counts are shown again.</summary>
    public void ComposeDone()
    {
        if (mRecipe != null) UpdatePage(mRecipe);
    }

    private void OnClickCompose(GameObject go)
    {
        if (mRecipe == null) return;
        // The same maximum that txtMaxNum shows gates the request; at zero, a tip appears and
        // nothing is sent.
        if (ManagerTemplate<CraftManager>.instance.CalMaxComposeNum(mRecipe) <= 0)
        {
            TipsManager.ShowTip("材料不足");
            return;
        }
        GoodsComposeGoodsReq req = new GoodsComposeGoodsReq();
        req.compose_id = mRecipe.id;
        // Each click composes exactly one, whatever txtMaxNum shows.
        req.compose_num = 1;
        Facade.Instance.SendNotification(CraftCommand.NAME, req, "CRAFT_START_COMPOSE");
    }
}
