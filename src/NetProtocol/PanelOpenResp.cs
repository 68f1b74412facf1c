/*
 * Lists the open panels as an array of PanelId entries.
 */
namespace NetProtocol
{
    public class PanelOpenResp
    {
        public PanelId[] panel_id_list;
    }
}
