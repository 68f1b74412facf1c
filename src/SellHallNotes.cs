/// <summary>
/// Constants, each holding its own name as its value, for the six sell hall query notifications;
/// the other files send and match the same strings as literals.
/// </summary>
public class SellHallNotes
{
	public const string GET_AUCTION_INFO_BY_SEARCH="GET_AUCTION_INFO_BY_SEARCH";					// 搜索
	public const string GET_AUCTION_INFO_COMP="GET_AUCTION_INFO_COMP";								// 获得拍卖信息
	public const string GET_AUCTION_INFO_BY_PAGE="GET_AUCTION_INFO_BY_PAGE";						// 点击上一页，下一页
	public const string GET_AUCTION_INFO_BY_NAV_BTN="GET_AUCTION_INFO_BY_NAV_BTN";					// 分类按钮被点击
	public const string GET_AUCTION_INFO_BY_SUB_BTN="GET_AUCTION_INFO_BY_SUB_BTN";					// 子按钮被点击
	public const string GET_AUCTION_INFO_BY_SORT="GET_AUCTION_INFO_BY_SORT";						// 排序
}
