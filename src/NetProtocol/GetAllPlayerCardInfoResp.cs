/*
 * Returns all card info, obtained attribute changes and combination ids.
 */
namespace NetProtocol
{
    public class GetAllPlayerCardInfoResp
    {
        public PlayerCardInfo[] cards_info;
        public PlayerChangeInt64[] obtain_attr;
        public int[] combination_ids;
    }
}
