/*
 * Describes one player card: card id, star byte and num count.
 */
namespace NetProtocol
{
    public class PlayerCardInfo
    {
        public int card_id;
        public byte star;
        public int num;
    }
}
