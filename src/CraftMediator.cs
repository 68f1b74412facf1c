/*
 * Connects the crafting panel to the item, craft and protocol managers through PureMVC
 * notifications, manager events and server responses. Notifications open, close or switch the
 * panel's pages, choose or remove items, and ask for a page's item grid to be rebuilt. Manager
 * events and protocol responses play results and set the mIsClock flags. A later goods update uses
 * those flags to reload the refresh or transfer page with the changed items. Every page handler
 * first checks CraftManager.CurrentSelectType, so work queued for one page does nothing once
 * another page is selected. Grid rebuilds are deferred through DelayCallManager and check the page
 * again when they run.
 */
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;
using PrireLin;
using StorageBaseItemMap = System.Collections.Generic.Dictionary<long, UIStorageSlot>;
using Config;

/// <summary>
/// Mediator for the crafting panel. It keeps the items waiting on a confirmation tip and a set of
/// flags that carry a server result over to the next goods update.
/// </summary>
public class CraftMediator : Mediator
{
    /// <summary>
    /// Name passed to the base Mediator; it is the key this mediator is registered and looked up
    /// under.
    /// </summary>
    public static string NAME = "CraftMediator";

    /// <summary>
    /// Button keys given to the confirmation tips. OnClickTipsButton compares the clicked key with
    /// these to decide which pending item to place.
    /// </summary>
    string mKeyInvGameItem01 = "KeyInvGameItem01";
    string mKeyInvGameItem02 = "KeyInvGameItem02";
    string mKeyInvGameItem05 = "KeyInvGameItem05";
    string mKeyInvGameItem06 = "KeyInvGameItem06";

    /// <summary>
    /// Items shown in a confirmation tip but not yet placed. They are kept here because the tip
    /// callback only receives the button key, not the item.
    /// </summary>
    InvGameItem mInvGameItem01;
    InvGameItem mInvGameItem02;
    InvGameItem mInvGameItem03;
    InvGameItem mInvGameItem05_recost;
    InvGameItem mInvGameItem06_evolution;

    /// <summary>
    /// Flags set by server responses and cleared by OnPlayerGoodsUpdate once the updated item data
    /// is there: 01 after a refresh result, 02 after an attribute extend result, 03 after a
    /// replace-renew result, 04 after a successful transfer.
    /// </summary>
    bool mIsClock01 = false;
    bool mIsClock02 = false;
    bool mIsClock03 = false;
    bool mIsClock04 = false;
    bool mIsClockResp = false;
    /// <summary>
    /// Last refresh response received; OnRefreshComplete only continues while this is non-null and
    /// mIsClockResp is set.
    /// </summary>
    EquipReplaceResp mEquipReplaceResp = null;

    /// <summary>
    /// Looks the panel up through UIManager on every access instead of caching it. The value is
    /// null when the lookup does not give a CraftPanel, which is why several handlers test it
    /// first.
    /// </summary>
    CraftPanel _UI
    {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Craft/CraftPanel2") as CraftPanel; }
    }

    static int mStorageCount = 15;
    public static int StorageCount
    {
        get { return mStorageCount; }
    }

    public CraftMediator(System.Object data)
        : base(CraftMediator.NAME)
    {

    }

    /// <summary>
    /// A notification name missing from this list is never passed to HandleNotification. Each name
    /// added here needs a matching case below to have any effect.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(SystemCommand.CRAFT_SHOW_PANEL);
        list.Add(SystemCommand.CRAFT_REF_PANEL);
        list.Add(SystemCommand.CRAFT_REF_PANEL_WITH_INDEX);
        list.Add(SystemCommand.CRAFT_STRENGTHEN_ITEM_CHANCE_UPDATE);

        list.Add(SystemCommand.CRAFT_CHOOSE_RECIPE);
        list.Add(SystemCommand.CRAFT_CHOOSE_EVOLUTION_ITEM);
        list.Add(SystemCommand.CRAFT_CHOOSE_RECAST_ITEM);
        list.Add(SystemCommand.CRAFT_REMOVE_EVOLUTION_ITEM);

        list.Add(SystemCommand.CRAFT_REMOVE_TRANSFER_BASE_ITEM);
        list.Add(SystemCommand.CRAFT_REMOVE_TRANSFER_NEXT_ITEM);
        list.Add(SystemCommand.CRAFT_CHOOSE_COMPOSE_MENU_FIRST);
        list.Add(SystemCommand.CRAFT_CHOOSE_COMPOSE_MENU_SECOND);

        list.Add(SystemCommand.CRAFT_LOCATE_RECIPE);
        list.Add(SystemCommand.CRAFT_CHOOSE_STRENGTHEN_EQUIP);
        list.Add(SystemCommand.CRAFT_CHOOSE_EMPTY_EQUIP_SLOT);
        list.Add(SystemCommand.CRAFT_MERGE_DONE);

        list.Add(SystemCommand.CRAFT_EVOLUTON_DONE);
        list.Add(SystemCommand.CRAFT_GRADUALE_DONE);
        list.Add(SystemCommand.SHOW_RANDOM_SPECIAL_EFFECT);

        list.Add(SystemCommand.CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP);
        list.Add(SystemCommand.CRAFT_FILL_STRENGTHEN_STORAGE_BACKPACK_EQUIP);

        list.Add(SystemCommand.CRAFT_FILL_EVOLUTION_STORAGE);
        list.Add(SystemCommand.CRAFT_FILL_RECAST_STORAGE);
        list.Add(SystemCommand.CRAFT_FILL_TRANSFER_STORAGE);
        list.Add(SystemCommand.CRAFT_FILL_REFRESH_STORAGE);

        list.Add(SystemCommand.CRAFT_CHOOSE_TRANSFER_ITEM);
        list.Add(SystemCommand.CRAFT_CHOOSE_REFRESH_ITEM);
        list.Add(SystemCommand.CRAFT_REMOVE_REFRESH_FIRST_ITEM);
        list.Add(SystemCommand.CRAFT_REMOVE_REFRESH_COST_ITEM);
        list.Add(SystemCommand.CRAFT_TRANSFER_BASE_REFRESH);

        list.Add(SystemCommand.CRAFT_FILL_REFRESH_COST_STORAGE);
        

        list.Add(SystemCommand.CRAFT_ZHULING_EQUIP);
        list.Add(SystemCommand.CRAFT_REMOVE_ZHULING_ITEM);
        list.Add(SystemCommand.CRAFT_CHOOSE_ZHULING_ITEM);
        return list;
    }

    /// <summary>
    /// Dispatches by notification name and casts the body to the type each handler expects. A
    /// sender that passes a body of another type makes the cast throw.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        string str = notification.Name;
        switch (str) {
            case SystemCommand.CRAFT_SHOW_PANEL:
                OnShowPanel();
                break;
            case SystemCommand.CRAFT_REF_PANEL:
                OnRefPanel();
                break;
            case SystemCommand.CRAFT_REF_PANEL_WITH_INDEX:
                // The body is unboxed to int, so it must be a boxed int; a null body throws here.
                OnRefPanelWithIndex((int)notification.Body);
                break;
            case SystemCommand.CRAFT_STRENGTHEN_ITEM_CHANCE_UPDATE:
                OnStrenthenChanceUpdate((GoodsBuyStrengthenNumResp)notification.Body);
                break;
            case SystemCommand.CRAFT_CHOOSE_RECIPE:
                OnChooseRecipe((Composecfg)notification.Body);
                break;
            case SystemCommand.CRAFT_CHOOSE_TRANSFER_ITEM:
                OnTisChooseTransfer((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_CHOOSE_REFRESH_ITEM:
                OnTisChooseRefresh((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_CHOOSE_EVOLUTION_ITEM:
                OnChooseEvolutionItem((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_CHOOSE_RECAST_ITEM:
                OnChooseRecastTtem((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_REMOVE_EVOLUTION_ITEM:
                OnRemoveEvolutionItem((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_REMOVE_TRANSFER_BASE_ITEM:
                OnRemoveTransferBaseItem((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_REMOVE_TRANSFER_NEXT_ITEM:
                // Removing the next item goes through the same handler as the base item: both only
                // clear the storage mark of the slot holding that item's id.
                OnRemoveTransferBaseItem((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_REMOVE_REFRESH_FIRST_ITEM:
                // The byte tells OnRemoveRefreshItem which slot was emptied: 1 is the first
                // (target) item and 2 is the cost item.
                OnRemoveRefreshItem((InvGameItem)notification.Body, 1);
                break;
            case SystemCommand.CRAFT_REMOVE_REFRESH_COST_ITEM:
                OnRemoveRefreshItem((InvGameItem)notification.Body, 2);
                break;
            case SystemCommand.CRAFT_CHOOSE_COMPOSE_MENU_FIRST:
                OnChooseComposeMenuFirst((Recipe)notification.Body);
                break;
            case SystemCommand.CRAFT_CHOOSE_COMPOSE_MENU_SECOND:
                OnChooseComposeMenuSecond((SubRecipe)notification.Body);
                break;
            case SystemCommand.CRAFT_LOCATE_RECIPE:
                OnLocateRecipe((Composecfg)notification.Body);
                break;
            case SystemCommand.CRAFT_CHOOSE_STRENGTHEN_EQUIP:
                OnChosseStrengthenEquip((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_CHOOSE_EMPTY_EQUIP_SLOT:
                OnChooseEmptyEquipSlot();
                break;
            case SystemCommand.CRAFT_TRANSFER_BASE_REFRESH:
                OnFillTransferStorage((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_MERGE_DONE:
                OnMergeDone();
                break;
            case SystemCommand.CRAFT_EVOLUTON_DONE:
                OnEvolutionDone();
                break;
            case SystemCommand.CRAFT_GRADUALE_DONE:
                OnGradualeDone();
                break;
            case SystemCommand.SHOW_RANDOM_SPECIAL_EFFECT:
                OnShowSpecialEffect();
                break;
            case SystemCommand.CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP:
                OnFillStrengthenStorageWareEquip();
                break;
            case SystemCommand.CRAFT_FILL_STRENGTHEN_STORAGE_BACKPACK_EQUIP:
                OnFillStrengthenStorageBackpackEquip();
                break;
            case SystemCommand.CRAFT_FILL_EVOLUTION_STORAGE:
                OnFillEvolutionStorage();
                break;
            case SystemCommand.CRAFT_FILL_RECAST_STORAGE:
                OnFillRecstStorage();
                break;
            case SystemCommand.CRAFT_FILL_TRANSFER_STORAGE:
                OnFillTransferStorage();
                break;
            case SystemCommand.CRAFT_FILL_REFRESH_STORAGE:
                OnFillRefreshStorage();
                break;
            case SystemCommand.CRAFT_FILL_REFRESH_COST_STORAGE:
              OnFillRefreshStorage((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_ZHULING_EQUIP:
                OnFillZhuLingEquip();
                break;
            case SystemCommand.CRAFT_REMOVE_ZHULING_ITEM:
                OnRemoveZhuLingItem((InvGameItem)notification.Body);
                break;
            case SystemCommand.CRAFT_CHOOSE_ZHULING_ITEM:
                OnChooseZhuLingItem((InvGameItem)notification.Body);
                break;
        }
    }

    /// <summary>
    /// Subscribes to craft and item manager events and to four server responses. OnRemove must drop
    /// each pair with the same handler, or the handler stays subscribed after this mediator is
    /// removed.
    /// </summary>
    public override void OnRegister()
    {
        //注册监听
        EventManager.instance.AddEventListener(ManagerTemplate<CraftManager>.instance, ManagerEvent.CRAFT_ZHULING_SUCCESS, OnZhuLingSuccess);
        EventManager.instance.AddEventListener(ManagerTemplate<CraftManager>.instance, ManagerEvent.CRAFT_ZHULING_FAIL, OnZhuLingFail);
        EventManager.instance.AddEventListener(ManagerTemplate<CraftManager>.instance, ManagerEvent.CRAFT_STRENGTHEN_SUCCESS, OnStrengthenSuccess);
        EventManager.instance.AddEventListener(ManagerTemplate<CraftManager>.instance, ManagerEvent.CRAFT_STRENGTHEN_FAIL, OnStrengthenFail);

        EventManager.instance.AddEventListener(ManagerTemplate<ItemManager>.instance, ManagerEvent.COMMON_STORAGE_UPDATE, OnBackpackUpdate);

        // EQUIPMENT_UPDATE and BACKPACK_UPDATE each trigger both OnEquipmentUpdate and
        // OnPlayerGoodsUpdate, so equipping or moving an item refreshes the spirit grid and
        // consumes pending result flags either way.
        EventManager.instance.AddEventListener(EventManager.instance, ManagerEvent.EQUIPMENT_UPDATE, OnEquipmentUpdate);
        EventManager.instance.AddEventListener(EventManager.instance, ManagerEvent.BACKPACK_UPDATE, OnPlayerGoodsUpdate);
        EventManager.instance.AddEventListener(EventManager.instance, ManagerEvent.BACKPACK_UPDATE, OnEquipmentUpdate);
        EventManager.instance.AddEventListener(EventManager.instance, ManagerEvent.EQUIPMENT_UPDATE, OnPlayerGoodsUpdate);
        

        // Transfer result, refresh result, attribute extend result and replace-renew result, in
        // that order. Each handler checks the error code in args[0] before it reads the response
        // in args[1].
        ProtocolManager.instance.AddProtocolListent(CommandCode.EQUIP_STRENGTHEN_EXTEND_RESP, TransferComResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.EQUIP_REPLACE_RESP, RefeshTransferComResp); //洗炼
        ProtocolManager.instance.AddProtocolListent(CommandCode.EQUIP_ATTR_EXTEND_RESP, OnTransferComRespMusic);
        ProtocolManager.instance.AddProtocolListent(CommandCode.EQUIP_REPLACE_RENEW_RESP, RefeshReComResp); //更换
    }

    /// <summary>
    /// Mirror of OnRegister; it removes the same event and protocol pairs.
    /// </summary>
    public override void OnRemove()
    {
        //移除
        EventManager.instance.RemoveEventListener(ManagerTemplate<CraftManager>.instance, ManagerEvent.CRAFT_ZHULING_SUCCESS, OnZhuLingSuccess);
        EventManager.instance.RemoveEventListener(ManagerTemplate<CraftManager>.instance, ManagerEvent.CRAFT_ZHULING_FAIL, OnZhuLingFail);
        EventManager.instance.RemoveEventListener(ManagerTemplate<CraftManager>.instance, ManagerEvent.CRAFT_STRENGTHEN_SUCCESS, OnStrengthenSuccess);
        EventManager.instance.RemoveEventListener(ManagerTemplate<CraftManager>.instance, ManagerEvent.CRAFT_STRENGTHEN_FAIL, OnStrengthenFail);

        EventManager.instance.RemoveEventListener(ManagerTemplate<ItemManager>.instance, ManagerEvent.COMMON_STORAGE_UPDATE, OnBackpackUpdate);
        EventManager.instance.RemoveEventListener(EventManager.instance, ManagerEvent.EQUIPMENT_UPDATE, OnEquipmentUpdate);
        EventManager.instance.RemoveEventListener(EventManager.instance, ManagerEvent.BACKPACK_UPDATE, OnPlayerGoodsUpdate);
        EventManager.instance.RemoveEventListener(EventManager.instance, ManagerEvent.BACKPACK_UPDATE, OnEquipmentUpdate);
        EventManager.instance.RemoveEventListener(EventManager.instance, ManagerEvent.EQUIPMENT_UPDATE, OnPlayerGoodsUpdate);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.EQUIP_STRENGTHEN_EXTEND_RESP, TransferComResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.EQUIP_REPLACE_RESP, RefeshTransferComResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.EQUIP_ATTR_EXTEND_RESP, OnTransferComRespMusic);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.EQUIP_REPLACE_RENEW_RESP, RefeshReComResp);
    }

    /// <summary>
    /// Callback for the "put in" button of every confirmation tip except the spirit page's tip. It
    /// closes the tip, then places the pending item that matches the key. A key that matches none,
    /// or a pending item that is null, only closes the tip.
    /// </summary>
    void OnClickTipsButton(string key, NewNormalTips nnt)
    {
        ManagerTemplate<UIManager>.instance.CloseTips();
        if (key == mKeyInvGameItem01) {
            if (mInvGameItem01 != null) {
                OnChooseTransfer(mInvGameItem01);
            }
        }
        else if (key == mKeyInvGameItem02) {
            if (mInvGameItem02 != null) {
                OnChooseRefresh(mInvGameItem02);
            }
        }
        else if (key == mKeyInvGameItem05) {
            if (mInvGameItem05_recost != null) {
                OnChooseRecost(mInvGameItem05_recost);
            }
        }
        else if (key == mKeyInvGameItem06) {
            if (mInvGameItem06_evolution != null) {
                OnChooseEvolution(mInvGameItem06_evolution);
            }
        }
    }

    /// <summary>
    /// Toggles the panel: it opens it when it is not shown and closes it when it is.
    /// </summary>
    void OnShowPanel()
    {
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Craft/CraftPanel2"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "0", 0, null, 100, false);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Craft/CraftPanel2", true);
        }
    }

    void OnRefPanel()
    {
        if (_UI != null) {
           _UI.CheckPageComposeHint();
           _UI.CheckPageStrengthenHint();
        }
    }

    /// <summary>
    /// Selects the page toggle for index i, then sets the matching craft type and prepares that
    /// page. Indices 0 and 1 both mean Compose, and 5 and 6 both mean EvolutionRecast. Any other
    /// index only changes the toggle, so CurrentSelectType keeps its old value.
    /// </summary>
    void OnRefPanelWithIndex(int i)
    {
        if (_UI == null) {
            return;
        }
        _UI.togpagelist[i].value = true;
        switch (i) {
            case 0:
            case 1:
                ManagerTemplate<CraftManager>.instance.CurrentSelectType = CraftType.Compose;
                _UI.pageCompose.PreparePage();
                break;
            case 2:
                ManagerTemplate<CraftManager>.instance.CurrentSelectType = CraftType.Refresh;
                _UI.pageRefresh.PreparePage(false);
                break;
            case 3:
                ManagerTemplate<CraftManager>.instance.CurrentSelectType = CraftType.Evolution;
                _UI.pageEvolution.PreparePage(false);
                break;
            case 4:
                ManagerTemplate<CraftManager>.instance.CurrentSelectType = CraftType.ZhuLing;
                _UI.pageZhuLing.PreparePage();
                break;
            case 5:
            case 6:
                ManagerTemplate<CraftManager>.instance.CurrentSelectType = CraftType.EvolutionRecast;
                _UI.pageEvolutionRecast.PreparePage_recast();
                break;
        }
    }

    // 玩家物品更新
    void OnPlayerGoodsUpdate(params object[] args)
    {
        // Runs on goods and equipment updates and directly from OnRefreshComplete. It does nothing
        // unless one of the mIsClock flags is set and the page state it needs is there. A flag
        // whose condition fails stays set and is tried again on the next update.
        if (_UI == null) {
            return;
        }
        // Builds a combined list of equipped items and backpack equipment, without items that
        // cannot be strengthened. Items are then looked up in it by id to get fresh data after a
        // server result.
        List<InvGameItem> itemlist = new List<InvGameItem>();
        List<InvGameItem> itemlist_e = ManagerTemplate<ItemManager>.instance.EquipList;
        ListUtils.ForEach(ref itemlist_e, (e) => {
            itemlist.Add(e);
        });
        List<InvGameItem> itemlist_b = ManagerTemplate<ItemManager>.instance.GetItemlistByType((int)GoodsType.EQUIP);
        ListUtils.ForEach(ref itemlist_b, (e) => {
            itemlist.Add(e);
        });
                // 移除不可洗练装备
        ListUtils.RemoveAll(ref itemlist, (e) => {
            return e.itemcfg.canStrengthen == 0;
        });
        // Only one branch runs per call, in this order: 01 or 03 (refresh result or renew), then
        // 02, then 04. For example, with 01 and 02 both set, only the refresh reload runs now and
        // 02 waits for the next update.
        if(mIsClock01 || mIsClock03)
        {
            if(_UI.pageRefresh.nFirstItem != null)
            {
                if(mIsClock01)
                {
                    mIsClock01 = false;
                }
                if(mIsClock03)
                {
                    mIsClock03 = false;
                }
                // These lookups return null when the item has left the combined list, and
                // UpdatePreview is then called with null.
                InvGameItem findItem01 = ListUtils.Find(ref itemlist, (e) => { return e.miteminfo.id == _UI.pageRefresh.nFirstItem.miteminfo.id; });
                InvGameItem findItem02 = (_UI.pageRefresh.nCostItem != null) ? ListUtils.Find(ref itemlist, (e) => { return e.miteminfo.id == _UI.pageRefresh.nCostItem.miteminfo.id; }) : null;
                _UI.pageRefresh.nFirstItem = null;
                _UI.pageRefresh.nCostItem = null;
                // The first and cost items are cleared before the previews are re-placed from the
                // fresh copies, so the page fills its slots again from the reloaded data.
                _UI.pageRefresh.RestSlot_CDEC(2);
                _UI.pageRefresh.UpdatePreview(findItem01, true);
                _UI.pageRefresh.UpdatePreview(findItem02, true);
                _UI.pageRefresh.RestClickMask();
            }
        }
        else if(mIsClock02)
        {
            if (_UI.pageRefresh.nFirstItem != null && _UI.pageRefresh.nCostItem != null)
            {
                mIsClock02 = false;
                InvGameItem findItem01 = ListUtils.Find(ref itemlist, (e) => { return e.miteminfo.id == _UI.pageRefresh.nFirstItem.miteminfo.id; });
                InvGameItem findItem02 = ListUtils.Find(ref itemlist, (e) => { return e.miteminfo.id == _UI.pageRefresh.nCostItem.miteminfo.id; });
                _UI.pageRefresh.nFirstPropertyView.SetInfo(findItem01, 1);
                _UI.pageRefresh.nFirstPropertyView.UpdateSec_cdec(false);
                _UI.pageRefresh.nCostPropertyView.SetInfo(findItem02, 2);
                _UI.pageRefresh.nCostPropertyView.UpdateSec_cdec(false);

                // The cost view is computed from the higher-level of the two items. For example,
                // first at level 40 and cost at level 50 picks the cost item; equal levels pick
                // the first item.
                InvGameItem findItem00 = (findItem01.itemcfg.level < findItem02.itemcfg.level) ? findItem02 : findItem01;
                _UI.pageRefresh.isCan = _UI.pageRefresh.nCostView.SetInfo(1, findItem00, _UI.pageRefresh.nFirstItem);
            }
        }
        else if(mIsClock04)
        {
            // Needs the transfer page to be visible and a target item still chosen. The flag is
            // only cleared inside this test.
            if (_UI.pageTransfer.gameObject.activeInHierarchy && (_UI.pageTransfer.nextItem != null))
            {
                mIsClock04 = false;
                InvGameItem findItem = ListUtils.Find(ref itemlist, (e) => { return e.miteminfo.id == _UI.pageTransfer.nextItem.miteminfo.id; });
                // Both transfer slots are cleared before the completion view is shown with the
                // fresh copy of the target item.
                _UI.pageTransfer.baseItem = null;
                _UI.pageTransfer.nextItem = null;

                _UI.pageTransfer.ResetPreview(false);
                _UI.pageTransfer.costslot.ResetSlotStyle();
                _UI.pageTransfer.previewslot.ResetSlotStyle();

                _UI.pageTransfer.TransferComplete(findItem);
                _UI.pageTransfer.nTransferCompleteView.SetInfo(findItem);
                _UI.pageTransfer.ChangeAfter();
                // The list is built again from the changed goods (the source back to +0, the target strengthened).
                OnFillTransferStorage();
            }
        }
    }

    // 装备物品更新
    void OnBackpackUpdate(params object[] args)
    {
        // The work is deferred and checks the panel again when it runs, because the panel may have
        // closed or changed page in the meantime. Only the evolution, recast and compose pages
        // react to this update.
        DelayCallManager.Instance().AddDelay(delegate (object msgArg) {
            if (_UI==null || !_UI.gameObject.activeInHierarchy)
            {
                return;
            }

            if (ManagerTemplate<CraftManager>.instance.CurrentSelectType == CraftType.Evolution)
            {
                OnFillEvolutionStorage();
            }
            else if (ManagerTemplate<CraftManager>.instance.CurrentSelectType == CraftType.EvolutionRecast)
            {
                OnFillRecstStorage();
            }
            else if (ManagerTemplate<CraftManager>.instance.CurrentSelectType == CraftType.Compose) {
                _UI.pageCompose.composeMenu.UpdateMenu();
            }
        }, null, 30, true, false, true);
    }

    /// <summary>
    /// Only calls OnFillZhuLingEquip when the panel exists; that method returns early unless the
    /// spirit page is selected.
    /// </summary>
    void OnEquipmentUpdate(params object[] args)
    {
        if (_UI != null) {
            OnFillZhuLingEquip();
        }
    }

    #region 强化
    

    /// <summary>
    /// The page checks read the selected craft type in CraftManager, not whether the page object is
    /// visible. The same pattern is repeated for each page below.
    /// </summary>
    bool IsPageStrengthenActive()
    {
        if (ManagerTemplate<CraftManager>.instance.CurrentSelectType != CraftType.Strengthen)
        {
            return false;
        }
        return true;
    }

    bool IsPageTransferActive()
    {
        if (ManagerTemplate<CraftManager>.instance.CurrentSelectType != CraftType.Transfer)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows the chosen equipment in the strengthen preview; ignored unless the strengthen page is
    /// selected.
    /// </summary>
    void OnChosseStrengthenEquip(InvGameItem equip)
    {
        if (!IsPageStrengthenActive())
        {
            return;
        }

        _UI.pageStrengthen.UpdatePreview(equip);
    }

    void OnChooseEmptyEquipSlot()
    {
        if (!IsPageStrengthenActive())
        {
            return;
        }

        _UI.pageStrengthen.UpdateChooseSlot();
    }

    /// <summary>
    /// When the page asks for confirmation, it shows a tip with one button, compared against the
    /// current base item if there is one. The item is stored in mInvGameItem01 for
    /// OnClickTipsButton. Otherwise it places the item at once.
    /// </summary>
    void OnTisChooseTransfer(InvGameItem item)
    {
        if (item == null || !IsPageTransferActive()) {
            return;
        }

        if(_UI.pageTransfer.isChooseTips == true)
        {
            NewNormalTips nnt = ManagerTemplate<UIManager>.instance.CreateTips();
            if (_UI.pageTransfer.baseItem != null) {
                nnt.AddCompare(_UI.pageTransfer.baseItem, "传承后属性");
            }
            mInvGameItem01 = item;
            nnt.CreateBtList(new string[] { "放入" }, new string[] { mKeyInvGameItem01 }, OnClickTipsButton);
            nnt.ShowTips(item, null);
        }
        else
        {
            OnChooseTransfer(item);
        }
    }

    /// <summary>
    /// 包裹选择物品
    /// </summary>
    void OnChooseTransfer(InvGameItem item)
    {
        // Places the item in the transfer preview, then marks every storage slot whose item has
        // the same id and unmarks all the others, so the grid shows the current choice.
        if (item == null || !IsPageTransferActive())
        {
            return;
        }
        

        _UI.pageTransfer.UpdatePreview(item);

        ListUtils.ForEach(ref _UI.pageTransfer.storage.slotlist, (e) => {
            bool isChoose = false;
            CraftTransferStorageSlot craftSlot = e as CraftTransferStorageSlot;
            if (craftSlot.slotItem != null) {
                if (craftSlot.slotItem.miteminfo.id == item.miteminfo.id) {
                    isChoose = true;
                }
            }
            craftSlot.ChooseMark.SetActive(isChoose);
        });

    }

    /// <summary>
    /// 包裹移除物品
    /// </summary>
    /// <param name="item"></param>
    void OnRemoveTransferBaseItem(InvGameItem item)
    {
        // Clears the choose mark of the first slot holding the item's id. When no slot holds it,
        // nothing changes.
        if (item == null || !IsPageTransferActive())
        {
            return;
        }

        UIStorageSlot slot = ListUtils.Find(ref _UI.pageTransfer.storage.slotlist, (e) => {
            return e.slotItem != null && e.slotItem.miteminfo.id == item.miteminfo.id;
        });

        if (slot == null) {
            return;
        }

        (slot as CraftTransferStorageSlot).ChooseMark.SetActive(false);
    }

    /// <summary>
    /// 计算格子需求数量
    /// </summary>
    /// <param name="iCount"></param>
    /// <returns></returns>
    int CalcSoltSize(int iCount)
    {
        // Rounds the item count up to a multiple of 3 with a minimum of 18. For example, 7 becomes
        // 9 and then 18, 20 becomes 21, and 0 stays 0 and then becomes 18.
        int count = iCount;
        //3个格子一循环
        count = (iCount % 3)==0? count:count + (3 - (iCount % 3));

        //至少18个格子
        count = count >= 18 ? count : 18;

        return count;
    }
    
    void OnFillStrengthenStorageWareEquip()
    {
        // Deferred rebuild of the strengthen grid. Equipped items come first, then backpack
        // equipment, and each group is sorted by location on its own.
        DelayCallManager.Instance().AddDelay(delegate (object msg) {

            if (!IsPageStrengthenActive())
            {
                return;
            }

            // Works on a copy of the equipped list. Equipped items are only filtered for
            // canStrengthen, while the backpack list below is only filtered by career.
            List<InvGameItem> ilist = new List<InvGameItem>(ManagerTemplate<ItemManager>.instance.EquipList);
            List<InvGameItem> enoughtLevelList = ManagerTemplate<ItemManager>.instance.GetItemlistByType((int)GoodsType.EQUIP);

            // 移除不可强化装备
            ListUtils.RemoveAll(ref ilist, (e) => {
                return e.itemcfg.canStrengthen == 0;
            });

            // 移除非职业装备
            ListUtils.RemoveAll(ref enoughtLevelList, (e) => {
                return (e.itemcfg.career != PlayerManager.me.career && e.itemcfg.career != ConfigGroup.CAREER_UNLIMITED);
            });

            ilist.Sort(new ItemManager.SortItemByLoc());
            enoughtLevelList.Sort(new ItemManager.SortItemByLoc());

            ListUtils.ForEach(ref enoughtLevelList, (e) => {
                ilist.Add(e);
            });

            // The grid is built to the rounded slot count before filling, so any slot left over
            // stays empty.
            int count = CalcSoltSize(ilist.Count);
            _UI.pageStrengthen.invStorage.Bulid_Sunny(count);
            _UI.pageStrengthen.invStorage.Fill(ilist, CommonItemSlot.ShowLevelType.strength, true);
            _UI.pageStrengthen.UpdateChooseSlot();
            // Clears the preview after the rebuild, so the player has to choose again from the new
            // grid.
            _UI.pageStrengthen.UpdatePreview(null);

            _UI.pageStrengthen.invStorage.scrollview.ResetPosition();

        }, null, 5, true, false, true);
    }

    void OnFillStrengthenStorageBackpackEquip()
    {
        // Backpack-only variant of the rebuild. Items are removed when they cannot be strengthened
        // or belong to another career, and the grid is filled in spirit level style.
        DelayCallManager.Instance().AddDelay(delegate (object msg) {

            if (!IsPageStrengthenActive())
            {
                return;
            }
            List<InvGameItem> ilist = ManagerTemplate<ItemManager>.instance.GetItemlistByType((int)GoodsType.EQUIP);
            // 移除不可强化装备
            ListUtils.RemoveAll(ref ilist, (e) => {
                return e.itemcfg.canStrengthen == 0 || (e.itemcfg.career != PlayerManager.me.career && e.itemcfg.career != ConfigGroup.CAREER_UNLIMITED);
            });

            ilist.Sort(new ItemManager.SortItemByLoc());

            int count = CalcSoltSize(ilist.Count);

            _UI.pageStrengthen.invStorage.Bulid_Sunny(count);
            _UI.pageStrengthen.invStorage.Fill(ilist, CommonItemSlot.ShowLevelType.spirt, false);
            _UI.pageStrengthen.UpdateChooseSlot();

            _UI.pageStrengthen.invStorage.scrollview.ResetPosition();
        }, null, 5, true, false, true);
    }

    /// <summary>
    /// 填充转移界面的仓库
    /// </summary>
    void OnFillTransferStorage(InvGameItem item_sunny = null)
    {
        // Deferred rebuild of the transfer grid from equipped items plus backpack equipment. Items
        // of another career or that cannot be strengthened are left out. The captured item_sunny
        // is replaced by the page's base item when one is set at the time this runs.
        DelayCallManager.Instance().AddDelay(delegate (object msg) {

            if (!IsPageTransferActive())
            {
                return;
            }

            if(_UI.pageTransfer.baseItem != null && _UI.pageTransfer.baseItem.miteminfo != null)
            {
                item_sunny = _UI.pageTransfer.baseItem;
            }

            List<InvGameItem> ilist = new List<InvGameItem>(ManagerTemplate<ItemManager>.instance.EquipList);
            ManagerTemplate<ItemManager>.instance.GetItemlistByType((int)GoodsType.EQUIP, ref ilist);
            //移除不可强化装备
            ListUtils.RemoveAll(ref ilist, (e) => {
                return e.itemcfg.canStrengthen == 0 || (e.itemcfg.career != PlayerManager.me.career && e.itemcfg.career != ConfigGroup.CAREER_UNLIMITED);
            });

            // Without a base item, only items with strengthen above 0 stay, as possible sources.
            // With a base item at strengthen 5, items at 5 or more are removed and items at 0 to 4
            // stay.
            if(item_sunny == null)
            {
                //移除强化值为0的装备
                ListUtils.RemoveAll(ref ilist, (e) => {
                    return e.miteminfo.strengthen <= 0 ;
                });
            }
            else
            {
                ListUtils.RemoveAll(ref ilist, (e) => {
                    return e.miteminfo.strengthen >= item_sunny.miteminfo.strengthen;
                });
            }

            int count = CalcSoltSize(ilist.Count);
            _UI.pageTransfer.storage.Bulid_Sunny(count);
            _UI.pageTransfer.storage.Fill(ilist, CommonItemSlot.ShowLevelType.strength, false);
            long itemid = 0;
            List<InvGameItem> itemlist_equip = ManagerTemplate<ItemManager>.instance.EquipList;
            InvGameItem item_find = null;
            // For each filled slot, it clears the red hint and checks whether the item is
            // equipped. The equipped marker and the new-add icon are shown only for equipped
            // items. Empty slots get a status of 0 and both icons hidden.
            ListUtils.ForEach(ref _UI.pageTransfer.storage.slotlist, (e) => {
                CraftTransferStorageSlot slot = e as CraftTransferStorageSlot;
                item_find = null;
                if (slot.slotItem != null) {
                    itemid = slot.slotItem.miteminfo.id;
                    slot.nRedHit.gameObject.SetActive(false);
                    slot.nRedHit.status = 0;
                    item_find = ListUtils.Find(ref itemlist_equip, (ep) => { return ep.miteminfo.id == itemid; });
                }
                else {
                    slot.nRedHit.status = 0;
                }
               
                slot.isEq.SetActive(item_find == null ? false : true);
                slot.mCommonItemSlot.icoNewAdd.gameObject.SetActive(item_find == null ? false : true);
            });

        }, null, 5, true, false, true);
    }

    /// <summary>
    /// Refreshes the strengthen preview for the equipment id in the response.
    /// </summary>
    void OnStrenthenChanceUpdate(GoodsBuyStrengthenNumResp chance)
    {
        if (!IsPageStrengthenActive())
        {
            return;
        }
        _UI.pageStrengthen.UpdatePreview(chance.id);
    }

    /// <summary>
    /// 服务器端回复传承
    /// </summary>
    void TransferComResp(params object[] args)
    {
        // Handles the transfer response when the transfer page is selected and the error code is
        // NONE. Status 1 sets mIsClock04 so the next goods update reloads the page; status 0 plays
        // the fail path. The currency display is updated for any status.
        if (!IsPageTransferActive())
        {
            return;
        }

        if ((int)args[0] != (int)EnumError.NONE)
        {
            return;
        }

        EquipStrengthenExtendResp extend = args[1] as EquipStrengthenExtendResp;
        if (extend == null)
        {
            return;
        }

        if (extend.status == 1)
        {
            mIsClock04 = true;
            _UI.pageTransfer.PlayStrengthenSuccessAni(1);
            MusicManager.instance.craftOperateSuccessMusic();
        }
        else if (extend.status == 0)
        {
            _UI.pageTransfer.TransferFail();
            _UI.pageTransfer.PlayStrengthenSuccessAni(2);
            MusicManager.instance.craftOperateFailMusic();
        }
        _UI.pageTransfer.UpdateCurrrey();
    }

    /// <summary>
    /// args[0] is the strengthen response. Animation 1 is used for success and 2 for failure, and
    /// the preview is redrawn for the response id; the fail handler below does the same with 2.
    /// </summary>
    void OnStrengthenSuccess(params object[] args)
    {
        if (!IsPageStrengthenActive())
        {
            return;
        }
        GoodsStrengthenEquipResp resp = args[0] as GoodsStrengthenEquipResp;
        _UI.pageStrengthen.PlayStrengthenSuccessAni(1);
        _UI.pageStrengthen.UpdatePreview(resp.id);

        _UI.CheckPageStrengthenHint();
    }

    void OnStrengthenFail(params object[] args)
    {
        if (!IsPageStrengthenActive() )
        {
            return;
        }
        GoodsStrengthenEquipResp resp = args[0] as GoodsStrengthenEquipResp;
        _UI.pageStrengthen.PlayStrengthenSuccessAni(2);
        _UI.pageStrengthen.UpdatePreview(resp.id);

        _UI.CheckPageStrengthenHint();
    }

    #endregion

    #region 锻造

    public bool IsPageComposeActive()
    {
        if(ManagerTemplate<CraftManager>.instance.CurrentSelectType != CraftType.Compose)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Asks CraftManager to find the recipe and sub-recipe for the config. The callback then opens
    /// the second menu, shows the recipe and selects the toggle for the config id.
    /// </summary>
    void OnLocateRecipe(Composecfg composecfg)
    {
        if (!IsPageComposeActive())
        {
            return;
        }
        ManagerTemplate<CraftManager>.instance.LocateFind(composecfg, (Recipe r ,SubRecipe sr) => {
            _UI.pageCompose.composeMenu.ShowSecondMenu(r);
            _UI.pageCompose.composeMenu.ShowComposeRecipe(sr);
            _UI.pageCompose.composeMenu.SetToggle(composecfg.id);
        });
    }

    void OnChooseRecipe(Composecfg recipe)
    {
        if (!IsPageComposeActive())
        {
            return;
        }

        if (recipe == null)
        {
            return;
        }
        _UI.pageCompose.UpdatePage(recipe);
    }

    /// <summary>
    /// After a compose finishes, the hint, the page and the menu are refreshed, so counts reflect
    /// the materials used.
    /// </summary>
    void OnMergeDone()
    {
        if (!IsPageComposeActive())
        {
            return;
        }
        _UI.CheckPageComposeHint();
        _UI.pageCompose.ComposeDone();
        _UI.pageCompose.composeMenu.UpdateMenu();
    }

    void OnChooseComposeMenuFirst(Recipe recipe)
    {
        if (!IsPageComposeActive() || recipe == null)
        {
            return;
        }

        _UI.pageCompose.composeMenu.ShowSecondMenu(recipe);
    }

    void OnChooseComposeMenuSecond(SubRecipe subRecipe)
    {
        if (!IsPageComposeActive() || subRecipe == null)
        {
            return;
        }

        _UI.pageCompose.composeMenu.ShowComposeRecipe(subRecipe);
    }

    #endregion

    #region 洗练相关

    public bool IsPageRefreshActive()
    {
        if (ManagerTemplate<CraftManager>.instance.CurrentSelectType != CraftType.Refresh)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same confirmation flow as the transfer page, compared against the current first refresh item
    /// and stored in mInvGameItem02.
    /// </summary>
    void OnTisChooseRefresh(InvGameItem item)
    {
        if (item == null || !IsPageRefreshActive()) {
            return;
        }

        if(_UI.pageRefresh.isChooseTips == true)
        {
            NewNormalTips nnt = ManagerTemplate<UIManager>.instance.CreateTips();
            if(_UI.pageRefresh.nFirstItem != null)
            {
                nnt.AddCompare(_UI.pageRefresh.nFirstItem, "洗练后属性");
            }
            mInvGameItem02 = item;
            nnt.CreateBtList(new string[] { "放入" }, new string[] { mKeyInvGameItem02 }, OnClickTipsButton);
            nnt.ShowTips(item, null);
        }
        else
        {
            OnChooseRefresh(item);
        }
    }

    /// <summary>
    /// 包裹选择物品
    /// </summary>
    /// <param name="item"></param>
    void OnChooseRefresh(InvGameItem item)
    {
        // Places the item in the refresh preview and marks only the storage slots with its id.
        if (item == null || !IsPageRefreshActive())
        {
            return;
        }
        

        _UI.pageRefresh.UpdatePreview(item, false);
        ListUtils.ForEach(ref _UI.pageRefresh.storage.slotlist, (e) => {
            bool isChoose = false;
            CraftRefreshStorageSlot craftSlot = e as CraftRefreshStorageSlot;
            if (craftSlot.slotItem != null)
            {
                if (craftSlot.slotItem.miteminfo.id == item.miteminfo.id)
                {
                    isChoose = true;
                }
            }
            craftSlot.ChooseMark.SetActive(isChoose);
        });
    }

    /// <summary>
    /// 包裹移除物品
    /// </summary>
    /// <param name="item"></param>
    void OnRemoveRefreshItem(InvGameItem item, byte type)
    {
        // Clears the choose mark of the removed item's slot. When the first item is removed (type
        // 1), the cost item's mark is cleared as well, because the cost slot is reset along with
        // it. Then the page resets the slot for that type.
        if (!IsPageRefreshActive())
        {
            return;
        }

        ListUtils.ForEach(ref _UI.pageRefresh.storage.slotlist, (e) => {
            if (e.slotItem == null) {
                return;
            }
            if(type == 1) {
                if(_UI.pageRefresh.nCostItem != null)
                {
                    if (e.slotItem.miteminfo.id == _UI.pageRefresh.nCostItem.miteminfo.id)
                    {
                        (e as CraftRefreshStorageSlot).ChooseMark.SetActive(false);
                    }
                }
            }
            if (e.slotItem.miteminfo.id == item.miteminfo.id)
            {
                (e as CraftRefreshStorageSlot).ChooseMark.SetActive(false);
            }
        });
        _UI.pageRefresh.RestSlot_CDEC(type);
    }

    /// <summary>
    /// 服务器端回复洗练
    /// </summary>
    void RefeshTransferComResp(params object[] args)
    {
        // Handles the refresh response. It stores the response, enables the page effect and sets
        // mIsClockResp. OnRefreshComplete then turns that into mIsClock01 and reloads the items at
        // once. The button cooldown is started last.
        if (!IsPageRefreshActive())
        {
            return;
        }

        if ((int)args[0] != (int)EnumError.NONE)
        {
            return;
        }

        EquipReplaceResp extend = args[1] as EquipReplaceResp;
        if (extend == null) {
            return;
        }
        mEquipReplaceResp = extend;
        MusicManager.instance.furnaceSuccinctMusic();
        _UI.pageRefresh.SetIsEnableEffect(true);
        mIsClockResp = true;
        OnRefreshComplete();
        _UI.pageRefresh.RefreshTransferButtonRunCD(false);
    }

    /// <summary>
    /// Orders items by ascending subtype. Items with equal subtypes compare as 0, so their relative
    /// order comes from the sort itself.
    /// </summary>
    int RefreshStorageSort(InvGameItem sp1, InvGameItem sp2)
    {
        int spsx1 = sp1.itemcfg.subtype;
        int spsx2 = sp2.itemcfg.subtype;
        if (spsx1 < spsx2)
        {
            return -1;
        }
        else if (spsx1 > spsx2)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    void OnFillRefreshStorage(InvGameItem item_sunny = null)
    {
        // Deferred rebuild of the refresh grid. With no item_sunny it lists equipped items as
        // targets. With an item it lists backpack equipment of the same subtype as possible cost
        // items.
        DelayCallManager.Instance().AddDelay(delegate(object msgArg) {
            if (!IsPageRefreshActive())
            {
                return;
            }
            List<InvGameItem> itemlist = null;
            List<InvGameItem> itemlist_equip = ManagerTemplate<ItemManager>.instance.EquipList;
            List<InvGameItem> itemlist_all = ManagerTemplate<ItemManager>.instance.GetItemlistByType((int)GoodsType.EQUIP);
            itemlist_all.Sort(RefreshStorageSort);
            // For the target list, a copy of the equipped list is sorted, so ItemManager's own
            // list is not reordered here.
            if(item_sunny == null)
            {
                itemlist = new List<InvGameItem>(itemlist_equip);
                itemlist.Sort(RefreshStorageSort);
            }
            else
            {
                itemlist = itemlist_all;
                ListUtils.RemoveAll(ref itemlist, (e) => {
                    if(e.itemcfg.subtype != item_sunny.itemcfg.subtype)
                    {
                        return true;
                    }
                    return false;
                });
            }
            
            //移除不可洗练
            ListUtils.RemoveAll(ref itemlist, (e) => {
                return e.itemcfg.canStrengthen == 0 || (e.itemcfg.career != PlayerManager.me.career && e.itemcfg.career != ConfigGroup.CAREER_UNLIMITED);
            });

            //不含有洗练属性的不显示
            ListUtils.RemoveAll(ref itemlist, (e) => {
                // Removes items without random properties only when listing cost items. Targets
                // with no properties still show.
                return e.miteminfo.rand_property_list.Length <= 0 && item_sunny!=null;
            });

            ListUtils.RemoveAll(ref itemlist, (e) => {
                return e.itemcfg.innerLevel > PlayerManager.me.inner_lv;
            });

            // Targets also need a refresh config for their level and inner level; an item with no
            // config is removed.
            if (item_sunny == null)
            {
                //移除不可洗练的装备2
                ListUtils.RemoveAll(ref itemlist, (item) => {
                    CfgReplace craftRefreshCfg = ManagerTemplate<CraftManager>.instance.GetCraftRefreshCfg(item.itemcfg.level, item.itemcfg.innerLevel);

                    if (craftRefreshCfg == null)
                    {
                        return true;
                    }
                    return false;
                });
            }

            
            if(item_sunny != null && _UI.pageRefresh.nFirstItem != null)
            {
                ListUtils.Find(ref itemlist, (e) => {
                    if ((e.itemcfg.subtype != _UI.pageRefresh.nFirstItem.itemcfg.subtype) ||
                        (e.itemcfg.career != _UI.pageRefresh.nFirstItem.itemcfg.career) ||
                        (e.miteminfo.id == _UI.pageRefresh.nFirstItem.miteminfo.id))
                    {
                        itemlist.Remove(e);
                        return true;
                    }
                    return false;
                });
            }

            int count = CalcSoltSize(itemlist.Count);
            _UI.pageRefresh.storage.Bulid_Sunny(count);
            _UI.pageRefresh.storage.Fill(itemlist, CommonItemSlot.ShowLevelType.strength, false);
            InvGameItem item_find = null;
            CraftRefreshStorageSlot slot = null;
            // Clears every choose mark after the rebuild. Only equipped items get the equipped
            // marker, and the red hint shows when ItemManager reports that the equipped item can
            // be refreshed.
            ListUtils.ForEach(ref _UI.pageRefresh.storage.slotlist, (e) => {
                item_find = null;
                slot = e as CraftRefreshStorageSlot;
                if (slot.slotItem != null)
                {
                    item_find = ListUtils.Find(ref itemlist_equip, (d) => { return d.miteminfo.id == slot.slotItem.miteminfo.id; });
                }
                slot.ChooseMark.SetActive(false);
                slot.isEq.SetActive(item_find == null ? false : true);

                slot.nRedHit.gameObject.SetActive(item_find == null ? false : ManagerTemplate<ItemManager>.instance.IsEquipmentCanRefresh(item_find, false));
            });

        }, null, 5, true, false, true);
    }
    #endregion

    /// <summary>
    /// 替换回复
    /// </summary>
    void RefeshReComResp(params object[] args)
    {
        // Handles the replace-renew response. It only sets mIsClock03, so the refresh page is
        // reloaded by the next goods update.
        if (!IsPageRefreshActive()) {
            return;
        }

        if ((int)args[0] != (int)EnumError.NONE)
        {
            return;
        }

        EquipReplaceRenewResp extend = args[1] as EquipReplaceRenewResp;
        if (extend == null)
        {
            return;
        }
        mIsClock03 = true;
    }

    /// <summary>
    /// Handles the attribute extend response on the refresh page. It sets mIsClock02 so the next
    /// goods update redraws both property views, and plays the success sound.
    /// </summary>
    void OnTransferComRespMusic(params object[] args)
    {
        if (!IsPageRefreshActive())
        {
            return;
        }

        if ((int)args[0] != (int)EnumError.NONE)
        {
            return;
        }

        EquipAttrExtendResp extend = args[1] as EquipAttrExtendResp;
        if (extend == null)
        {
            return;
        }
        mIsClock02 = true;
        MusicManager.instance.craftOperateSuccessMusic();
    }
    /// <summary>
    /// 刷新洗练之后界面
    /// </summary>
    void OnRefreshComplete()
    {
        // Passes from the stored refresh response to the reload. It sets mIsClock01, clears
        // mIsClockResp so the same response is not applied twice, and calls OnPlayerGoodsUpdate
        // directly instead of waiting for an event.
        if(mEquipReplaceResp != null)
        {
            if (mIsClockResp)
            {
                if (IsPageRefreshActive())
                {
                    mIsClock01 = true;
                    mIsClockResp = false;
                    OnPlayerGoodsUpdate();
                }
            }
        }
    }

    #region 注灵界面

    public bool IsPageZhuLingActive()
    {
        if (ManagerTemplate<CraftManager>.instance.CurrentSelectType != CraftType.ZhuLing)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Tip callback for the spirit page. It ignores the key and places mInvGameItem03 when the
    /// spirit page is still selected; otherwise it returns without closing the tip.
    /// </summary>
    void ClickZhulingTips(string key,NewNormalTips nnt)
    {
        if (!IsPageZhuLingActive() || mInvGameItem03 == null)
        {
            return;
        }
        ManagerTemplate<UIManager>.instance.CloseTips();
        _UI.pageZhuLing.SetInfo(mInvGameItem03);
    }

    void OnChooseZhuLingItem(InvGameItem item)
    {
        if (item == null || !IsPageZhuLingActive()) {
            return;
        }

        // With tips on, the item is kept in mInvGameItem03 and shown in a tip; otherwise it is
        // placed at once.
        if (_UI.pageZhuLing._isTips == true)
        {
            mInvGameItem03 = item;
            NewNormalTips nnt = ManagerTemplate<UIManager>.instance.CreateTips();
            nnt.CreateBtList(new string[] { "放入" }, new string[] { mKeyInvGameItem02 }, ClickZhulingTips);
            nnt.ShowTips(item, null);
        }
        else
        {
            _UI.pageZhuLing.SetInfo(item);
        }

        // The matching slot is marked in both branches, so with tips on it is marked before the
        // player confirms.
        ListUtils.ForEach(ref _UI.pageZhuLing.invStorage.slotlist, (e) => {
            bool isChoose = false;
            CraftZhuLingStorageSlot craftSlot = e as CraftZhuLingStorageSlot;
            if (craftSlot.slotItem != null)
            {
                if (craftSlot.slotItem.miteminfo.id == item.miteminfo.id)
                {
                    isChoose = true;
                }
            }
            craftSlot.ChooseMark.SetActive(isChoose);
        });

    }

    void OnRemoveZhuLingItem(InvGameItem item)
    {
        // Clears the mark on every slot holding the item's id, then resets the spirit display.
        if (!IsPageZhuLingActive() || item == null) {
            return;
        }

        ListUtils.ForEach(ref _UI.pageZhuLing.invStorage.slotlist, (e) => {
            if (e.slotItem != null && e.slotItem.miteminfo.id == item.miteminfo.id)
            {
                (e as CraftZhuLingStorageSlot).ChooseMark.SetActive(false);
            }
        });

        _UI.pageZhuLing.ResetShow();
    }

    void OnFillZhuLingEquip()
    {
        // Deferred rebuild of the spirit grid from equipped items plus backpack equipment, sorted
        // by location.
        DelayCallManager.Instance().AddDelay(delegate (object msg) {

            if (!IsPageZhuLingActive())
            {
                return;
            }
            List<InvGameItem> ilist = new List<InvGameItem>(ManagerTemplate<ItemManager>.instance.EquipList);
            ManagerTemplate<ItemManager>.instance.GetItemlistByType((int)GoodsType.EQUIP, ref ilist);
            // 移除不可注灵装备
            ListUtils.RemoveAll(ref ilist, (e) => {
                // Items are removed when their maximum spirit count is 0, they belong to another
                // career, or their inner level is above the player's.
                return e.itemcfg.maxSpiritNum==0 || (e.itemcfg.career != PlayerManager.me.career && e.itemcfg.career != ConfigGroup.CAREER_UNLIMITED) || (e.itemcfg.innerLevel > PlayerManager.me.inner_lv);
            });

            ilist.Sort(new ItemManager.SortItemByLoc());

            int count = CalcSoltSize(ilist.Count);
            _UI.pageZhuLing.invStorage.Bulid_Sunny(count);
            _UI.pageZhuLing.invStorage.Fill(ilist, CommonItemSlot.ShowLevelType.spirt, true);
            _UI.pageZhuLing.UpdateChooseSlot();
        }, null, 5, true, false, true);
    }

    /// <summary>
    /// args[0] is the spirit-use response. After the preview is updated and the tip is shown, this
    /// mediator sends itself CRAFT_ZHULING_EQUIP, which HandleNotification routes to
    /// OnFillZhuLingEquip to rebuild the grid.
    /// </summary>
    void OnZhuLingSuccess(params object[] args)
    {
        if (!IsPageZhuLingActive())
        {
            return;
        }
        GoodsSpiritUseResp resp = args[0] as GoodsSpiritUseResp;
        _UI.pageZhuLing.UpdatePreview(resp.id);
        TipsManager.ShowTip(3403);
        SendNotification(SystemCommand.CRAFT_ZHULING_EQUIP);
    }

    void OnZhuLingFail(params object[] args)
    {
    }

    #endregion

    #region 进化相关

    bool IsPageEvolution()
    {
        if (ManagerTemplate<CraftManager>.instance.CurrentSelectType != CraftType.Evolution)
        {
            return false;
        }
        return true;
    }

    bool IsPageEvolutionRecast()
    {
        if (ManagerTemplate<CraftManager>.instance.CurrentSelectType != CraftType.EvolutionRecast)
        {
            return false;
        }
        return true;
    }

    void SetEvolutionSelectItem(InvGameItem item, bool otherEnable = false, bool selectEnable = true)
    {
        // Sets each slot's choose mark to otherEnable, and to selectEnable for slots whose item id
        // matches. It uses the evolution grid when the evolution page is selected and the recast
        // grid in every other case. A null item gives every slot otherEnable.
        bool isActive = false;
        if (IsPageEvolution())
        {
            ListUtils.ForEach(ref _UI.pageEvolution.storage.slotlist, (e) => {
                isActive = otherEnable;
                if (item != null && e.slotItem != null && e.slotItem.miteminfo.id == item.miteminfo.id)
                {
                    isActive = selectEnable;
                }
                (e as CraftEvoStorageSlot).ChooseMark.SetActive(isActive);
            });
            return;
        }
        ListUtils.ForEach(ref _UI.pageEvolutionRecast.storage_recast.slotlist, (e) => {
            isActive = otherEnable;
            if (item != null && e.slotItem!=null && e.slotItem.miteminfo.id == item.miteminfo.id)
            {
                isActive = selectEnable;
            }
            (e as CraftRecastStorageSlot).ChooseMark.SetActive(isActive);
        });
    }

    /// <summary>
    /// 上传重铸物品
    /// </summary>
    void OnChooseRecastTtem(InvGameItem item)
    {
        // Recast counterpart of the evolution choose flow: with the tip toggle on it stores the
        // item in mInvGameItem05_recost and asks first; otherwise it places the item at once.
        if (!IsPageEvolutionRecast() || item == null) {
            return;
        }
        if (_UI.pageEvolutionRecast.showTipToggle.value == true)
        {
            NewNormalTips nnt = ManagerTemplate<UIManager>.instance.CreateTips();
            mInvGameItem05_recost = item;
            nnt.CreateBtList(new string[] { "放入" }, new string[] { mKeyInvGameItem05 }, OnClickTipsButton);
            nnt.ShowTips(item, null);
        }
        else
        {
            OnChooseRecost(item);
        }
    }

    /// <summary>
    /// 重铸选择物品
    /// </summary>
    void OnChooseRecost(InvGameItem item)
    {
        // Places the item in the recast preview and marks its slot alone.
        if (!IsPageEvolutionRecast() || item == null)
        {
            return;
        }
        
        _UI.pageEvolutionRecast.UpdatePreview_recast(item);
        SetEvolutionSelectItem(item, false, true);
    }

    /// <summary>
    /// 上传进化物品
    /// </summary>
    void OnChooseEvolutionItem(InvGameItem item)
    {
        // With the page's tip toggle on, it stores the item in mInvGameItem06_evolution and asks
        // first; otherwise it places the item at once.
        if (!IsPageEvolution() || item == null)
        {
            return;
        }
        if(_UI.pageEvolution.showTipToggle.value == true)
        {
            NewNormalTips nnt = ManagerTemplate<UIManager>.instance.CreateTips();
            mInvGameItem06_evolution = item;
            nnt.CreateBtList(new string[] { "放入" }, new string[] { mKeyInvGameItem06 }, OnClickTipsButton);
            nnt.ShowTips(item, null);
        }
        else
        {
            OnChooseEvolution(item);
        }
        
    }

    /// <summary>
    /// 进化选择物品
    /// </summary>
    void OnChooseEvolution(InvGameItem item)
    {
        // Places the item in the evolution preview and marks its slot alone.
        if (!IsPageEvolution() || item == null)
        {
            return;
        }

        _UI.pageEvolution.UpdatePreview(item);
        SetEvolutionSelectItem(item, false, true);
    }

    /// <summary>
    /// 移除进化物品
    /// </summary>
    void OnRemoveEvolutionItem(InvGameItem item)
    {
        // Passing false, false turns every mark off, not just the one on the removed item's slot.
        if (!IsPageEvolution())
        {
            return;
        }
        SetEvolutionSelectItem(item, false, false);
    }

    void OnFillRecstStorage()
    {
        // Deferred rebuild of the recast grid from the items ItemManager reports as recastable.
        // Equipped markers come from the equipped recastable list.
        DelayCallManager.Instance().AddDelay(delegate (object msg) {
            if (!IsPageEvolutionRecast())
            {
                return;
            }

            List<InvGameItem> itemlist = ManagerTemplate<ItemManager>.instance.GetCanRecastItemlist();

            int count = CalcSoltSize(itemlist.Count);
            _UI.pageEvolutionRecast.storage_recast.Bulid_Sunny(count);
            _UI.pageEvolutionRecast.storage_recast.Fill(itemlist, CommonItemSlot.ShowLevelType.strength, false);
            long itemid = 0;

            List<InvGameItem> itemlist_equip = ManagerTemplate<ItemManager>.instance.GetEquippedRecastList();
            ListUtils.ForEach(ref _UI.pageEvolutionRecast.storage_recast.slotlist, (e) => {
                CraftRecastStorageSlot craftSlot = (CraftRecastStorageSlot)e;
                if (craftSlot.slotItem != null)
                {
                    itemid = craftSlot.slotItem.miteminfo.id;
                    craftSlot.isEq.SetActive((ListUtils.Find(ref itemlist_equip, (i) => { return itemid == i.miteminfo.id; }) != null));
                }
                else
                {
                    craftSlot.isEq.SetActive(false);
                }
                // The button hint is hidden for every slot and only its status is set. Status 1
                // means the item can be recast and the player can pay.
                craftSlot.buttonHint.gameObject.SetActive(false);

                bool hasCan = ManagerTemplate<ItemManager>.instance.UpdateReastRedHint(e.slotItem);

                if (hasCan) {
                    // The cost is checked against gold or coin according to RecastIsGold. For
                    // example, with a cost of 100 paid in gold and 80 gold held, the status stays
                    // 0 even though the item can be recast.
                    hasCan = (CraftPageEvolution.RecastIsGold) ? PlayerManager.me.gold >= CraftPageEvolution.RecastCost : PlayerManager.me.coin >= CraftPageEvolution.RecastCost;
                }

                craftSlot.buttonHint.status = (!hasCan) ? 0 : 1;
            });
        }, null, 5, true, false, true);
    }

    /// <summary>
    /// 填充界面的仓库
    /// </summary>
    void OnFillEvolutionStorage()
    {
        // Deferred rebuild of the evolution grid from evolvable items, with equipped markers. The
        // red hint object is hidden and its status is set from ItemManager's evolution check.
        DelayCallManager.Instance().AddDelay(delegate (object msg) {
            if (!IsPageEvolution())
            {
                return;
            }

            List<InvGameItem> itemlist = ManagerTemplate<ItemManager>.instance.GetCanEvolutionItemlist();

            int count = CalcSoltSize(itemlist.Count);
            _UI.pageEvolution.storage.Bulid_Sunny(count);
            _UI.pageEvolution.storage.Fill(itemlist, CommonItemSlot.ShowLevelType.strength, false);
            long itemid = 0;

            List<InvGameItem> itemlist_equip = ManagerTemplate<ItemManager>.instance.EquipList;
            ListUtils.ForEach(ref _UI.pageEvolution.storage.slotlist, (e) => {
                CraftEvoStorageSlot craftSlot = (CraftEvoStorageSlot)e;
                if (craftSlot.slotItem != null)
                {
                    itemid = craftSlot.slotItem.miteminfo.id;
                    craftSlot.isEq.SetActive((ListUtils.Find(ref itemlist_equip, (i) => { return itemid == i.miteminfo.id; }) != null));
                }
                else
                {
                    craftSlot.isEq.SetActive(false);
                }
                craftSlot.nRedHit.gameObject.SetActive(false);
                craftSlot.nRedHit.status = (ManagerTemplate<ItemManager>.instance.UpdateEvolutionRedHint(craftSlot.slotItem)) ? 1 : 0;
            });
        },null,5,true,false,true);
    }

    /// <summary>
    /// Re-prepares the evolution page and plays the success animation without checking which page
    /// is selected.
    /// </summary>
    void OnEvolutionDone()
    {
        if (_UI != null)
        {
            _UI.pageEvolution.PreparePage(true);
            _UI.pageEvolution.PlaySuccessAni(true);
        }
    }

    void OnGradualeDone()
    {
        if (_UI != null)
        {
        }
    }


    /// <summary>
    /// 重铸成功 展示特效
    /// </summary>
    void OnShowSpecialEffect()
    {
        // After a recast succeeds, it finds the fresh copy of the recast item by id, looking in
        // the backpack first and then in the equipped list. When the item is in neither, it
        // returns without showing an effect.
        if (ManagerTemplate<CraftManager>.instance.CurrentSelectType != CraftType.EvolutionRecast)
        {
            return;
        }

        if (_UI != null && _UI.pageEvolutionRecast != null && _UI.pageEvolutionRecast.gameObject.activeInHierarchy && _UI.pageEvolutionRecast.recastItem != null)
        {
            bool hasItem = false;
            long findid = _UI.pageEvolutionRecast.recastItem.miteminfo.id;
            InvGameItem findItem = null;
            List<InvGameItem> ilist_e = ManagerTemplate<ItemManager>.instance.EquipList;
            List<InvGameItem> ilist_b = ManagerTemplate<ItemManager>.instance.BackpackList;
            findItem = ListUtils.Find(ref ilist_b, (e) => { return findid == e.miteminfo.id; });
            if(findItem != null)
            {
                hasItem = true;
            }
            else
            {
                findItem = ListUtils.Find(ref ilist_e, (e) => { return findid == e.miteminfo.id; });
                if (findItem != null)
                {
                    hasItem = true;
                }
            }

            if (!hasItem)
            {
                return;
            }
            // The fresh copy replaces the page's item, so the effect check below reads the new
            // effect data.
            _UI.pageEvolutionRecast.recastItem = findItem;


            // A non-empty effect_temp means the new effect is shown; an empty one takes the other
            // path.
            if (_UI.pageEvolutionRecast.recastItem.miteminfo.effect_temp.Length > 0)
            {
                _UI.pageEvolutionRecast.ShowSpecialEffect();
            }
            else
            {
                _UI.pageEvolutionRecast.ChangeSpecialEffect();
            }
        }
    }

    #endregion
}
