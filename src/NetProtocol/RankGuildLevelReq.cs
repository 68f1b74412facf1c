/*
 * Asks for the guild level ranking; no parameters are sent.
 */
namespace NetProtocol
{
    public class RankGuildLevelReq
    {
    }
}
