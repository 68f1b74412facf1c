/*
 * Holds an int scene_id and two short values, x and y.
 */
namespace NetProtocol
{
    public class TeamConveneResp
    {
        public int scene_id;
        public short x;
        public short y;
    }
}
