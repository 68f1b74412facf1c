/// <summary>
/// What an item tip shows, as Tips.FormatTipsContent reads it off the item.
/// </summary>
public class TipsContent
{
    public InvGameItem item;
    public string name;
    public string typeDesc;
    public string useCond;
    public string strengthen;
    public string intro;
    // The equip slot the item is worn in, or -1 when it is not worn.
    public int isRoleEquip;
    public bool isActive;
    public NetProtocol.GemstoneColumnInfo stone;
}
