/// <summary>
/// A buy dialog that ShopItemDialog.Show opens on the prefab chosen for the goods and fills with
/// the dialog parameters.
/// </summary>
public interface IShopItemDialog
{
    void Init(ShopItemDialogParams shopItemDialogParams);
}
