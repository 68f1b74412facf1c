public partial class MallMediator
{
    /// <summary>
    /// Tab index of the mall panel that "mall_show_panel" opens (MallShopView._FunPanel);
    /// recharge opens the first tab, where spending diamonds starts.
    /// </summary>
    public enum PanelType
    {
        recharge = 0,
    }
}
