public class EveryGoodsChange
{
	/// <summary>
	/// total is a short, so counts above 32767 do not fit.
	/// </summary>
	public long id;
	// new_item's Id global unique
	public long goods_id;
	// new_item's goods_id not globle unique
	public short total;
	// bag_location 1 is DepotPage,2 is RolePackPage
	public short location;
}
