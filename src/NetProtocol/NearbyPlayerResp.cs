/*
 * Wraps a NearbyPlayer array, which reads as null until assigned.
 */
namespace NetProtocol
{
    public class NearbyPlayerResp
    {
        public NearbyPlayer[] players;
    }
}
