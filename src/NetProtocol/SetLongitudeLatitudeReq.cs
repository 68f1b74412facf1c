/*
 * Holds short longitude and latitude, each limited to -32768 through 32767, plus a string
 * location_info.
 */
namespace NetProtocol
{
    public class SetLongitudeLatitudeReq
    {
        public short longitude;
        public short latitude;
        public string location_info;
    }
}
