/*
 * Keeps the player's fashion items by slot type and shows them in the fashion panel. OnRegister
 * subscribes to two server responses and a panel-open event, and OnRemove removes the same three.
 * An info response updates power and attributes on FashionManager and caches each active or timed
 * item in one of four Info/Data list pairs by type. It also records the dressed id per type, then
 * refreshes the panel. The panel is looked up on every use through _UI and receives only the
 * clothes pair. Item choices arrive as PureMVC notifications.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using PrireLin.Managers;
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;

public class FashionMediator : Mediator
{
    public static string NAME = "FashionMediator";

    //cached resp
    FashionInfoResp cachedResp;
    /// <summary>
    /// Each Info list and the Data list after it grow together, so index i in both refers to the
    /// same item.
    /// </summary>
    List<FashionInfo> clothesInfo = new List<FashionInfo>();
    List<FashionDataParser> clothesData = new List<FashionDataParser>();
    List<FashionInfo> weaponInfo = new List<FashionInfo>();
    List<FashionDataParser> weaponData = new List<FashionDataParser>();
    List<FashionInfo> hatInfo = new List<FashionInfo>();
    List<FashionDataParser> hatData = new List<FashionDataParser>();
    List<FashionInfo> shoesInfo = new List<FashionInfo>();
    List<FashionDataParser> shoesData = new List<FashionDataParser>();

    public FashionMediator(object DataManager) : base(NAME)
    { }

    FashionPanel _UI
    {
        get
        {
            // Looked up by prefab path on every access. Returns null when the panel is missing or
            // destroyed, or has no FashionPanel child.
            RoleComPanel tempPanel = (RoleComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel");

            if (tempPanel)
            {
                return tempPanel.GetComponentInChildren<FashionPanel>();
            }

            return null;
        }
    }

    public override void OnRegister()
    {
        // These three subscriptions must match the removals in OnRemove, handler for handler.
        ProtocolManager.instance.AddProtocolListent(CommandCode.FASHION_HIDDEN_RESP, OnShowOrHideFashion);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FASHION_INFO_RESP, OnGetFashionInfoResp);
        EventManager.instance.AddEventListener(EventManager.instance, "FASHION_OPEN_PANEL", openFashionPanel);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FASHION_HIDDEN_RESP, OnShowOrHideFashion);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FASHION_INFO_RESP, OnGetFashionInfoResp);
        EventManager.instance.RemoveEventListener(EventManager.instance, "FASHION_OPEN_PANEL", openFashionPanel);
    }

    void OnShowOrHideFashion(params object[] args)
    {
        // args[1] carries the response; hidden_status 1 (hidden) sets isShow false, 2 (shown) true.
        FashionHiddenResp message = args[1] as FashionHiddenResp;

        // Any hidden_status other than 1 counts as shown.
        if (null != message)
        {
            ManagerTemplate<FashionManager>.instance.isShow = message.hidden_status != 1;
        }
    }

    void OnGetFashionInfoResp(params object[] args)
    {
        // A missing or mistyped response logs an error but still goes on to the sort and panel
        // refresh below.
        FashionInfoResp resp = args[1] as FashionInfoResp;
        //stash
        if (null != resp)
        {
            cachedResp = resp;

            ManagerTemplate<FashionManager>.instance.power = cachedResp.power;

            // attrs and the name list are rebuilt from scratch each time, one name per attr, from
            // its index read as an IntPropertyUpdateType. An index with no enum member yields its
            // number as text.
            ManagerTemplate<FashionManager>.instance.attrs.Clear();
            ManagerTemplate<FashionManager>.instance.totalPropertayNames.Clear();
            for (int i = 0; i < cachedResp.attrs.Length; i++)
            {
                ManagerTemplate<FashionManager>.instance.attrs.Add(cachedResp.attrs[i]);
                ManagerTemplate<FashionManager>.instance.totalPropertayNames.Add(((PlayerProperty.IntPropertyUpdateType)cachedResp.attrs[i].index).ToString());
            }

            for (int i = 0; i < resp.fashion_info.Length; i++)
            {
                //if status is active or time status is not 0, put inner cache
                if (resp.fashion_info[i].status == 2 || resp.fashion_info[i].time_status != 0)
                {
                    // Cached items are never removed, so the lists only grow or update.
                    int id = resp.fashion_info[i].id;
                    // Every cached id must resolve to a FashionData, because its type is read
                    // right away.
                    FashionData tempData = ManagerTemplate<CrossServiceBattleManager>.instance.GetFashionDataById(id);
                    switch (tempData.type)
                    {
                        case ConfigGroup.FASHION_TYPE_CLOTHES:
                            // An id seen before replaces only its FashionInfo; its parser stays
                            // the one built the first time. If one response lists the same id
                            // twice, the later entry wins.
                            int clothesIndex = clothesInfo.FindIndex((FashionInfo e) => { return e.id == resp.fashion_info[i].id; });
                            if (clothesIndex == -1)
                            {
                                clothesInfo.Add(resp.fashion_info[i]);
                                clothesData.Add(new FashionDataParser(tempData));
                            }
                            else
                            {
                                clothesInfo[clothesIndex] = resp.fashion_info[i];
                            }
                            if (resp.fashion_info[i].is_dress == 1)
                            {
                                // If several clothes are marked dressed, the last one in the
                                // response sets the id. The same holds for the other three types.
                                ManagerTemplate<FashionManager>.instance.dressedClothesId = resp.fashion_info[i].id;
                            }
                            break;
                        case ConfigGroup.FASHION_TYPE_WEAPON:
                            int weaponIndex = weaponInfo.FindIndex((FashionInfo e) => { return e.id == resp.fashion_info[i].id; });
                            if (weaponIndex == -1)
                            {
                                weaponInfo.Add(resp.fashion_info[i]);
                                weaponData.Add(new FashionDataParser(tempData));
                            }
                            else
                            {
                                weaponInfo[weaponIndex] = resp.fashion_info[i];
                            }
                            if (resp.fashion_info[i].is_dress == 1)
                            {
                                ManagerTemplate<FashionManager>.instance.dressedWeaponId = resp.fashion_info[i].id;
                            }
                            break;
                        case ConfigGroup.FASHION_TYPE_HAT:
                            int hatIndex = hatInfo.FindIndex((FashionInfo e) => { return e.id == resp.fashion_info[i].id; });
                            if (hatIndex == -1)
                            {
                                hatInfo.Add(resp.fashion_info[i]);
                                hatData.Add(new FashionDataParser(tempData));
                            }
                            else
                            {
                                hatInfo[hatIndex] = resp.fashion_info[i];
                            }
                            if (resp.fashion_info[i].is_dress == 1)
                            {
                                ManagerTemplate<FashionManager>.instance.dressedHeadId = resp.fashion_info[i].id;
                            }
                            break;
                        case ConfigGroup.FASHION_TYPE_SHOES:
                            int shoesIndex = shoesInfo.FindIndex((FashionInfo e) => { return e.id == resp.fashion_info[i].id; });
                            if (shoesIndex == -1)
                            {
                                shoesInfo.Add(resp.fashion_info[i]);
                                shoesData.Add(new FashionDataParser(tempData));
                            }
                            else
                            {
                                shoesInfo[shoesIndex] = resp.fashion_info[i];
                            }
                            if (resp.fashion_info[i].is_dress == 1)
                            {
                                ManagerTemplate<FashionManager>.instance.dressedShoesId = resp.fashion_info[i].id;
                            }
                            break;
                        default:
                            // Entries of an unknown type are logged and not cached.
                            JZLog.LogError("OnGetFashionInfoResp: fashionData type error");
                            break;
                    }
                }
            }
        }
        else
        {
            JZLog.LogError("OnGetFashionInfoResp: null error");
        }

        //只显示最新的时装也最上边，在这里Sort
        shoesInfo.Sort(SortById);
        // Only the shoes pair is sorted, each list separately. The two lists stay paired by index
        // only while each parser's fashionData.id equals the id of its FashionInfo.
        shoesData.Sort(SortById2);
        
		openFashionPanel();
    }

    /// <summary>
    /// Sorts by descending id. With a = 3 and b = 7 it returns 1, so 7 goes first and [3, 7, 5]
    /// becomes [7, 5, 3]. SortById2 orders parsers the same way by fashionData.id.
    /// </summary>
    int SortById(FashionInfo a, FashionInfo b)
    {
        if (a.id > b.id)
        {
            return -1;
        }
        else if (a.id < b.id)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    int SortById2(FashionDataParser a, FashionDataParser b)
    {
        if (a.fashionData.id > b.fashionData.id)
        {
            return -1;
        }
        else if (a.fashionData.id < b.fashionData.id)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        // Only these two notification names reach HandleNotification.
        List<string> result = new List<string>();
        result.Add("FASHION_CHOOSE_TYPE");
        result.Add("FASHION_CHOOSE_ITEM");

        return result;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "FASHION_CHOOSE_TYPE":
                chooseFashionType();
                break;
            case "FASHION_CHOOSE_ITEM":
                chooseFashionItem(notification.Body);
                break;
        }
    }

    void openFashionPanel(params object[] args)
    {
        if (null != _UI)
        {
            // Refreshes only the clothes lists, and does nothing when _UI finds no panel.
            _UI.UpdateFashionList(clothesInfo, clothesData);
        }
    }

    void chooseFashionType()
    { 
        
    }

    void chooseFashionItem(object body)
    {
        // A body that is not FashionItemData reaches the panel as null.
        FashionItemData data = body as FashionItemData;

        if (null != _UI) 
        { 
            _UI.ChoosedOneItem(data);
        }
    }
}
