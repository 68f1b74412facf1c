/// <summary>
/// Shop ids (NewShopInfo.shop_id) that the code names; MallManager sends "mall_update_panel"
/// with 7 when the festival gift shop arrives.
/// </summary>
public enum MallSubType
{
    FestivalGift = 7,
}
