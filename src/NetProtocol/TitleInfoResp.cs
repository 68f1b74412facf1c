/*
 * Holds a TitleIdTime array named owned and an int array named current.
 */
namespace NetProtocol
{
    public class TitleInfoResp
    {
        public TitleIdTime[] owned;
        public int[] current;
    }
}
