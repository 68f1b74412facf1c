using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PrireLin;
using PrireLin.Managers;

/// <summary>
/// The forging panel (UI/Prefab/Craft/CraftPanel2): one tab per page. A tab shows its page root
/// (pagelist, same order as togpagelist: 0 strengthen, 1 compose, 2 refresh, 3 evolution, 4 spirit,
/// 5 recast, 6 transfer) and has it prepared (Prepare); the page that is in front decides
/// CraftManager.CurrentSelectType, which CraftMediator checks before it acts on a page. The function string is the tab index.
/// </summary>
public class CraftPanel : Panel
{
    public List<UIToggle> togpagelist;
    public List<GameObject> pagelist;

    public CraftPageCompose pageCompose;
    public CraftPageStrengthen pageStrengthen;
    public CraftPageTransfer pageTransfer;
    public CraftPageRefresh pageRefresh;
    public CraftPageEvolution pageEvolution;
    public CraftPageEvolutionRecast pageEvolutionRecast;
    public CraftPageZhuLing pageZhuLing;

    protected override void _Awake()
    {
        if (togpagelist == null) return;
        for (int i = 0; i < togpagelist.Count; i++)
        {
            int index = i;
            EventDelegate.Add(togpagelist[i].onChange, () => OnToggle(index));
        }
    }

    private void OnToggle(int index)
    {
        if (!togpagelist[index].value) return;
        if (pagelist != null)
        {
            for (int i = 0; i < pagelist.Count; i++)
            {
                if (pagelist[i] != null) pagelist[i].SetActive(i == index);
            }
        }
        SyncSelectType();
        Prepare(index);
    }

    /// <summary>CraftMediator prepares the pages of tabs 1-5 (CRAFT_REF_PANEL_WITH_INDEX, whose 0 and 6 are
    /// compose and recast again); strengthen (0) and transfer (6) are prepared here.</summary>
    private void Prepare(int index)
    {
        if (index == 0) pageStrengthen.PreparePage();
        else if (index == 6) pageTransfer.PreparePage(false);
        else Facade.Instance.SendNotification(SystemCommand.CRAFT_REF_PANEL_WITH_INDEX, index);
    }

    void Update()
    {
        SyncSelectType();
    }

    /// <summary>The craft type of the page in front (none in front keeps the last one).</summary>
    private void SyncSelectType()
    {
        CraftManager mgr = ManagerTemplate<CraftManager>.instance;
        if (IsShown(pageStrengthen)) mgr.CurrentSelectType = CraftType.Strengthen;
        else if (IsShown(pageTransfer)) mgr.CurrentSelectType = CraftType.Transfer;
        else if (IsShown(pageRefresh)) mgr.CurrentSelectType = CraftType.Refresh;
        else if (IsShown(pageEvolution)) mgr.CurrentSelectType = CraftType.Evolution;
        else if (IsShown(pageEvolutionRecast)) mgr.CurrentSelectType = CraftType.EvolutionRecast;
        else if (IsShown(pageZhuLing)) mgr.CurrentSelectType = CraftType.ZhuLing;
        else if (IsShown(pageCompose)) mgr.CurrentSelectType = CraftType.Compose;
    }

    private static bool IsShown(Component page)
    {
        return page != null && page.gameObject.activeInHierarchy;
    }

    public override void _FunPanel(string funType)
    {
        // "1#<recipe id>" (a goods tip's compose) opens the compose page on that recipe.
        string[] parts = funType.Split('#');
        int index, recipeId;
        if (int.TryParse(parts[0], out index) && togpagelist != null && index >= 0 && index < togpagelist.Count)
        {
            // A tab turned on shows its page and prepares it (OnToggle); the tab in front is prepared again.
            if (togpagelist[index].value) Prepare(index);
            else togpagelist[index].value = true;
            if (index == 1 && parts.Length > 1 && int.TryParse(parts[1], out recipeId))
            {
                Config.Composecfg recipe = ManagerTemplate<CraftManager>.instance.GetComposeRecipe(recipeId);
                if (recipe != null) Facade.Instance.SendNotification(SystemCommand.CRAFT_LOCATE_RECIPE, recipe);
            }
        }
    }

    public void CheckPageStrengthenHint()
    {
        ManagerTemplate<CraftManager>.instance.CheckPageStrengthenHint();
    }

    public void CheckPageComposeHint()
    {
        ManagerTemplate<CraftManager>.instance.CheckPageComposeHint();
    }
}
