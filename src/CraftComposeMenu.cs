using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using Config;

/// <summary>
/// The three-level recipe menu of the compose page: categories (Recipe), sub-categories
/// (SubRecipe) and recipes (Composecfg) from CraftManager's recipe list. A click on an entry
/// sends the choose notification CraftMediator handles; the mediator then opens the next level.
/// </summary>
public class CraftComposeMenu : MonoBehaviour
{
    public List<UIToggle> firstMenuList;
    public List<UIToggle> secondMenuList;
    public List<UIToggle> recipeToggleList;

    private List<Recipe> mRecipes = new List<Recipe>();
    private SubRecipe mSubRecipe;

    /// <summary>Rebuilds the categories from the recipes the player may use now.</summary>
    public void UpdateMenu()
    {
        mRecipes = ManagerTemplate<CraftManager>.instance.GetListRecipe() ?? new List<Recipe>();
        Fill(firstMenuList, mRecipes.Count, i => mRecipes[i].typedes, i =>
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_COMPOSE_MENU_FIRST, mRecipes[i]));
        if (mSubRecipe != null) ShowComposeRecipe(mSubRecipe);
    }

    public void ShowSecondMenu(Recipe recipe)
    {
        List<SubRecipe> subs = recipe.subrecipelist;
        Fill(secondMenuList, subs.Count, i => subs[i].subtypedes, i =>
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_COMPOSE_MENU_SECOND, subs[i]));
    }

    public void ShowComposeRecipe(SubRecipe subRecipe)
    {
        mSubRecipe = subRecipe;
        List<Composecfg> cfgs = subRecipe.composecfglist;
        Fill(recipeToggleList, cfgs.Count, i => RecipeName(cfgs[i]), i =>
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_RECIPE, cfgs[i]));
    }

    /// <summary>Checks the entry of the recipe with this id in the shown recipe list and chooses it.</summary>
    public void SetToggle(int composeId)
    {
        if (mSubRecipe == null || recipeToggleList == null) return;
        int index = mSubRecipe.composecfglist.FindIndex(e => e.id == composeId);
        if (index < 0 || index >= recipeToggleList.Count) return;
        recipeToggleList[index].value = true;
        Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_RECIPE, mSubRecipe.composecfglist[index]);
    }

    private static string RecipeName(Composecfg cfg)
    {
        if (cfg.composeGoods != null && cfg.composeGoods.Count > 0 && cfg.composeGoods[0].goodsList != null && cfg.composeGoods[0].goodsList.Count > 0)
        {
            Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.composeGoods[0].goodsList[0].id);
            if (goods != null) return goods.name;
        }
        return cfg.id.ToString();
    }

    private static void Fill(List<UIToggle> toggles, int count, System.Func<int, string> label, System.Action<int> onClick)
    {
        if (toggles == null) return;
        for (int i = 0; i < toggles.Count; i++)
        {
            UIToggle tog = toggles[i];
            bool show = i < count;
            tog.gameObject.SetActive(show);
            if (!show) continue;
            UILabel lab = tog.GetComponentInChildren<UILabel>();
            if (lab != null) lab.text = label(i);
            int index = i;
            UIEventListener.Get(tog.gameObject).onClick = go => onClick(index);
        }
    }
}
