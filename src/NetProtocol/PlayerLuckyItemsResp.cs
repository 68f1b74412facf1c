/*
 * Wraps a LuckyItemTypeNum array, here named item rather than items.
 */
namespace NetProtocol
{
    public class PlayerLuckyItemsResp
    {
        public LuckyItemTypeNum[] item;
    }
}
