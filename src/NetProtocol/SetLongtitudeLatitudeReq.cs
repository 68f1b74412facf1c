/*
 * Like SetLongitudeLatitudeReq but without location_info; its first field is named longtitude.
 */
namespace NetProtocol
{
    public class SetLongtitudeLatitudeReq
    {
        public short longtitude;
        public short latitude;
    }
}
