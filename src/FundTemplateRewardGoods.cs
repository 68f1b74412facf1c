/// <summary>
/// One reward goods entry: goods id, count and a bind value.
/// </summary>
public class FundTemplateRewardGoods
{
    public int id;
    public int num;
    public int bind;
}
