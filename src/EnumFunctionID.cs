/// <summary>
/// Function ids the bag checks before offering craft, strengthening, guild and auction actions;
/// the values are FunctionHider.FunctionModule's, and strengthening is 106 (the role panel's
/// strengthen tab).
/// </summary>
public enum EnumFunctionID
{
    guild = (int)FunctionHider.FunctionModule.FM_MODULE_GUILD,
    craft = (int)FunctionHider.FunctionModule.FM_MODULE_EQUIP,
    craft_enhance = 106,
    sell_hall = (int)FunctionHider.FunctionModule.FM_MODULE_AUCTION_HOUSE
}
