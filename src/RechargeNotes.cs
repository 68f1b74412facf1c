/*
 * Notification names for the recharge module. RECHARGE_REQ is also the notification Type that
 * RechargeCommand checks and the event argument that RechargeView waits for.
 */
using System.Text;
using PureMVC.Patterns;

using StringBuilder = System.Text.StringBuilder;
using NetProtocol;
public class RechargeNotes
{
    public const string SHOW_PANEL = "recharge_show_panel";
    public const string UPDATE_PANEL = "recharge_update_panel";
    public const string SHOW_FREE_RECHARGE_DIALOG = "free_recharge_dialog";


    public const string RECHARGE_REQ = "recharge_req";
    public const string BUY_YUEKA_REQ = "buy_yueka_req";
}
