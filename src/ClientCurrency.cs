/// <summary>
/// One price of a shop item as the server sends it (NewShopGoodsInfo.price): the currency type
/// name and the amount.
/// </summary>
public class ClientCurrency
{
    public string type;
    public int value;
}
