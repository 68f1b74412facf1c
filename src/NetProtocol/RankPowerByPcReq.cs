/*
 * Requests RankPowerByPc; the message has no fields to fill.
 */
namespace NetProtocol
{
    public class RankPowerByPcReq
    {
    }
}
