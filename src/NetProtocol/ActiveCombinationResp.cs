/*
 * Reply read under code 25003: attribute changes plus combination ids.
 */
namespace NetProtocol
{
    public class ActiveCombinationResp
    {
        public PlayerChangeInt64[] obtain_attr;
        public int[] combination_ids;
    }
}
