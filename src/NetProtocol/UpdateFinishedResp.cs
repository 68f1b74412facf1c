/*
 * Carries one int finished, unlike the object-typed finished in SynFinishedResp.
 */
namespace NetProtocol
{
    public class UpdateFinishedResp
    {
        public int finished;
    }
}
