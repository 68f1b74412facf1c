/*
 * Names the backpack notifications and requests as string constants. Each constant's value is the
 * same text as its own name, so senders and listeners share one spelling. Some of them are raised
 * by the backpack proxy, storage and slot classes, as noted below.
 */
using UnityEngine;

public class BackPackNotes
{
    public const string BACKPACK_SHOW_PANEL = "BACKPACK_SHOW_PANEL";
    public const string BACKPACK_REF_PANEL = "BACKPACK_REF_PANEL";
    public const string BACKPACK_REF_PANEL2 = "BACKPACK_REF_PANEL2";

    public const string BACKPACK_REF_STORAGE = "BACKPACK_REF_STORAGE";
    /// <summary>
    /// BackpackStorage sends this after every page it shows. The body is a FakeStoragePage giving
    /// where the fake slots start and how many there are.
    /// </summary>
    public const string BACKPACK_REF_FAKE_STORAGE = "BACKPACK_REF_FAKE_STORAGE";

    public const string BACKPACK_REF_QUICKSHOP = "BACKPACK_REF_QUICKSHOP";

    /// <summary>
    /// BackpackStorage sends this with no body every time a page is shown, right after its slots
    /// are filled.
    /// </summary>
    public const string BACKPACK_STORAGE_PAGE_CHANGE = "BACKPACK_STORAGE_PAGE_CHANGE";

    /// <summary>
    /// BackpackStorage sends its one-key candidate list under this name when the one-key type
    /// argument is 1.
    /// </summary>
    public const string BACKPACK_ONEKEY_SELECT_ITEMS = "BACKPACK_ONEKEY_SELECT_ITEMS";

    /// <summary>
    /// BackpackSlot sends this with its item when an occupied slot is clicked. Clicking an empty
    /// slot sends nothing.
    /// </summary>
    public const string BACKPACK_SELECT_ITEM = "BACKPACK_SELECT_ITEM";
    public const string TRAD_BACKPACK_SELECT_ITEM = "TRAD_BACKPACK_SELECT_ITEM";

    public const string BACKPACK_CLOSE_QUICKSHOP = "BACKPACK_CLOSE_QUICKSHOP";

    public const string BACKPACK_IS_READY = "BACKPACK_IS_READY";
    public const string BACKPACK_DISABLE_FUNCTION = "BACKPACK_DISABLE_FUNCTION";

    public const string GET_BACKPACK_INFO = "GET_BACKPACK_INFO";
    public const string RE_BACKPACK_INFO = "RE_BACKPACK_INFO";

    public const string GET_EQUIPMENT_INFO = "GET_EQUIPMENT_INFO";
    public const string RE_EQUIPMENT_INFO = "RE_EQUIPMENT_INFO";

    public const string EXTEND_SLOT = "EXTEND_SLOT";
    public const string BACKPACK_BUY_CELL = "BACKPACK_BUY_CELL";

    public const string GET_BACKPACKGROW_INFO = "GET_BACKPACKGROW_INFO";

    public const string EQUIP_ITEM = "EQUIP_ITEM";
    public const string UNLOAD_EQUIPMENT = "UNLOAD_EQUIPMENT";

    public const string ARRANGE_BACKPACK = "ARRANGE_BACKPACK";
    public const string RE_ARRANGE_BACKPACK = "RE_ARRANGE_BACKPACK";

    public const string SELL_ITEM = "SELL_ITEM";

    public const string BACKPACK_USE_ITEM = "BACKPACK_USE_ITEM";
    public const string BACKPACK_RE_USE_ITEM = "BACKPACK_RE_USE_ITEM";

    public const string BACKPACK_DESTORY_ITEM = "BACKPACK_DESTORY_ITEM";

    public const string BACKPACK_ADD_ITEM = "BACKPACK_ADD_ITEM";

    public const string BACKPACK_PREPARE_TRADE_ITEM = "BACKPACK_PREPARE_TRADE_ITEM";
    public const string BACKPACK_SEND_TRADE_ITEM = "BACKPACK_SEND_TRADE_ITEM";

    /// <summary>
    /// BackPackProxy sends this when the TRADE_CANCE_ITEM event fires, with the event's first
    /// argument as the body.
    /// </summary>
    public const string BACKPACK_PUT_TRADE_ITEM_BACK = "BACKPACK_PUT_TRADE_ITEM_BACK";
    public const string BACKPACK_CHOOSE_BIND_ITEM_TO_TRADE = "BACKPACK_CHOOSE_BIND_ITEM_TO_TRADE";
    public const string BACKPACK_TRADE_MARK_ITEM = "BACKPACK_TRADE_MARK_ITEM";

    public const string BACKPACK_OPEN_QUICK_SHOP = "BACKPACK_OPEN_QUICK_SHOP";
    public const string BACKPACK_SEND_QUICKSHOP_ITEM = "BACKPACK_SEND_QUICKSHOP_ITEM";

    public const string BACKPACK_SELL_ITEMS = "BACKPACK_SELL_ITEMS";
    public const string BACKPACK_CHOOSE_CANT_SOLD_ITEM = "BACKPACK_CHOOSE_CANT_SOLD_ITEM";
    /// <summary>
    /// BackPackProxy sends this, with no body, only when a sell response has result code 0 and
    /// status 1.
    /// </summary>
    public const string BACKPACK_SELL_ITEMS_SUCCESS = "BACKPACK_SELL_ITEMS_SUCCESS";

    /// <summary>
    /// BackpackStorage sends the same one-key candidate list here instead of
    /// BACKPACK_ONEKEY_SELECT_ITEMS when the type argument is anything other than 1.
    /// </summary>
    public const string BACKPACK_PUT_QUICK_SHOP_ITEM_BACK = "BACKPACK_PUT_QUICK_SHOP_ITEM_BACK";
    public const string BACKPACK_PUT_TRADE_NUM_ITEM_BACK = "BACKPACK_PUT_TRADE_NUM_ITEM_BACK";
    public const string BACKPACK_SET_STORAGE_MODE = "BACKPACK_SET_STORAGE_MODE";

    public const string BACKPACK_MOVE_TO_WAREHOUSE = "BACKPACK_MOVE_TO_WAREHOUSE";

    public const string BACKPACK_NEW_ITEM_ADD = "BACKPACK_NEW_ITEM_ADD";

    public const string BACKPACK_STORAGE_VIEW_RESET = "BACKPACK_STORAGE_VIEW_RESET";


    public const string BACKPACK_GET_BETTER_EQUIP = "BACKPACK_GET_BETTER_EQUIP";
    public const string BACKPACK_GET_BUFF_ITEM = "BACKPACK_GET_BUFF_ITEM";
    public const string BACKPACK_REQUIRE_ITEM = "BACKPACK_REQUIRE_ITEM";
    public const string BACKPACK_GET_VIP_LEVEL_ITEM = "BACKPACK_GET_VIP_LEVEL_ITEM";
    public const string BACKPACK_GET_EXP_NEED_ITEM = "BACKPACK_GET_EXP_NEED_ITEM";
    public const string BACKPACK_GET_TAKE_EFFECT_ITEM = "BACKPACK_GET_TAKE_EFFECT_ITEM";
}
