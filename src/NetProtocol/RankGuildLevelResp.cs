/*
 * Answers the guild level ranking request and defines no fields.
 */
namespace NetProtocol
{
    public class RankGuildLevelResp
    {
    }
}
