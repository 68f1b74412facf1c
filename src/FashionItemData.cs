using NetProtocol;

/// <summary>
/// One costume as the costume list shows it: the server state and its config.
/// </summary>
public class FashionItemData
{
    public FashionInfo info;
    public FashionDataParser data;

    public FashionItemData(FashionInfo info, FashionDataParser data)
    {
        this.info = info;
        this.data = data;
    }
}
