/// <summary>The backpack notes by the names BackPackMediator uses; the values are BackPackNotes'.</summary>
public class BackPackConst
{
    /// <summary>
    /// Each field is a const copy of the same-named BackPackNotes value, so either name yields the
    /// same notification string, and both can be used as switch case labels.
    /// </summary>
    public const string BACKPACK_CHOOSE_BIND_ITEM_TO_TRADE = BackPackNotes.BACKPACK_CHOOSE_BIND_ITEM_TO_TRADE;
    public const string BACKPACK_CHOOSE_CANT_SOLD_ITEM = BackPackNotes.BACKPACK_CHOOSE_CANT_SOLD_ITEM;
    public const string BACKPACK_CLOSE_QUICKSHOP = BackPackNotes.BACKPACK_CLOSE_QUICKSHOP;
    public const string BACKPACK_DISABLE_FUNCTION = BackPackNotes.BACKPACK_DISABLE_FUNCTION;
    public const string BACKPACK_ONEKEY_SELECT_ITEMS = BackPackNotes.BACKPACK_ONEKEY_SELECT_ITEMS;
    public const string BACKPACK_PREPARE_TRADE_ITEM = BackPackNotes.BACKPACK_PREPARE_TRADE_ITEM;
    public const string BACKPACK_PUT_QUICK_SHOP_ITEM_BACK = BackPackNotes.BACKPACK_PUT_QUICK_SHOP_ITEM_BACK;
    public const string BACKPACK_PUT_TRADE_ITEM_BACK = BackPackNotes.BACKPACK_PUT_TRADE_ITEM_BACK;
    public const string BACKPACK_PUT_TRADE_NUM_ITEM_BACK = BackPackNotes.BACKPACK_PUT_TRADE_NUM_ITEM_BACK;
    public const string BACKPACK_REF_FAKE_STORAGE = BackPackNotes.BACKPACK_REF_FAKE_STORAGE;
    public const string BACKPACK_REF_PANEL2 = BackPackNotes.BACKPACK_REF_PANEL2;
    public const string BACKPACK_REF_QUICKSHOP = BackPackNotes.BACKPACK_REF_QUICKSHOP;
    public const string BACKPACK_REF_STORAGE = BackPackNotes.BACKPACK_REF_STORAGE;
    public const string BACKPACK_SELECT_ITEM = BackPackNotes.BACKPACK_SELECT_ITEM;
    /// <summary>
    /// A different string from BACKPACK_SELL_ITEMS, the type BackPackCommand routes to SellItems,
    /// so this one does not reach that proxy call.
    /// </summary>
    public const string BACKPACK_SELL_ITEMS_SUCCESS = BackPackNotes.BACKPACK_SELL_ITEMS_SUCCESS;
    public const string BACKPACK_SEND_QUICKSHOP_ITEM = BackPackNotes.BACKPACK_SEND_QUICKSHOP_ITEM;
    /// <summary>
    /// Same value as the type BackPackCommand routes to SendTradItem, so sending it to that command
    /// passes the body on to the proxy.
    /// </summary>
    public const string BACKPACK_SEND_TRADE_ITEM = BackPackNotes.BACKPACK_SEND_TRADE_ITEM;
    public const string BACKPACK_SHOW_PANEL = BackPackNotes.BACKPACK_SHOW_PANEL;
    public const string BACKPACK_STORAGE_PAGE_CHANGE = BackPackNotes.BACKPACK_STORAGE_PAGE_CHANGE;
    public const string BACKPACK_TRADE_MARK_ITEM = BackPackNotes.BACKPACK_TRADE_MARK_ITEM;
    /// <summary>
    /// Unlike the others, this name has TRAD_ before BACKPACK_; it mirrors
    /// BackPackNotes.TRAD_BACKPACK_SELECT_ITEM exactly as spelled there.
    /// </summary>
    public const string TRAD_BACKPACK_SELECT_ITEM = BackPackNotes.TRAD_BACKPACK_SELECT_ITEM;
}
