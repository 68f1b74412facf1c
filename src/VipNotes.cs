/*
 * VIP notification names; the mediator and command match on these exact strings.
 */
using PureMVC.Patterns;

public class VipNotes
{
    public const string SHOW_PANEL = "vip_show_panels";
    public const string GET_REWARD = "vip_get_award";
    public const string UPDATE_PANEL = "vip_update_panel";
    public const string SHOP_VIP_TIPS = "show_vip_tips";
}
