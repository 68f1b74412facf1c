/*
 * Wraps a PracticePlayerDetail array named players_detail, which is null until set.
 */
namespace NetProtocol
{
    public class GetPracticePlayerDetailResp
    {
        public PracticePlayerDetail[] players_detail;
    }
}
