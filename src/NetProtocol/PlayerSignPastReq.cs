/*
 * Carries one byte day_of_week; the type does not limit it to seven values.
 */
namespace NetProtocol
{
    public class PlayerSignPastReq
    {
        public byte day_of_week;
    }
}
