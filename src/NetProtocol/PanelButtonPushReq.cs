/*
 * Reports a panel button push by panel id and panel type.
 */
namespace NetProtocol
{
    public class PanelButtonPushReq
    {
        public byte panel_id;
        public byte panel_type;
    }
}
