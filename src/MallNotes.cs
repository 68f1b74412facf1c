/*
 * String keys shared by the mall mediator and command. The first group is notification names, and
 * the second is request types.
 */
using UnityEngine;

public class MallNotes
{
	public const string MALL_DATA_DIRTY = "mall_data_dirty";
	public const string MALL_SHOW_PANEL = "mall_show_panel";
	public const string MALL_UPDATE_PANEL = "mall_update_panel";
	public const string MALL_SHOW_DIALOG = "mall_show_dialog";
	public const string LEVEL_ITEM_SHOW_DIALOG = "level_item_show_dialog";

    /// <summary>
    /// These values are matched against notification.Type in MallCommand, not against notification
    /// names.
    /// </summary>
    public const string MALL_PAGE_INFO_REQ = "mall_page_info_req";
    public const string MALL_BUY_REQ = "mall_buy_req";
	public const string LEVEL_GOODS_BUY_REQ = "level_goods_buy_req";
	public const string QUICK_BUY_REQ = "quick_buy_req";

    public const string EVENT_SHOP_UPDATED = "EVENT_SHOP_UPDATED";
 }
