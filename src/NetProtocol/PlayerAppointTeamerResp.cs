/*
 * Holds a byte result with a long teamer_id and a string teamer_name.
 */
namespace NetProtocol
{
    public class PlayerAppointTeamerResp
    {
        public byte result;
        public long teamer_id;
        public string teamer_name;
    }
}
