/*
 * Wraps a FuwenInfo array, each entry holding an id, a load byte and a level.
 */
namespace NetProtocol
{
    public class GetFuwenInfoResp
    {
        public FuwenInfo[] info;
    }
}
