/*
 * Carries a long array of player ids; a null array and an empty one differ.
 */
namespace NetProtocol
{
    public class GetPracticePlayerDetailReq
    {
        public long[] player_ids;
    }
}
