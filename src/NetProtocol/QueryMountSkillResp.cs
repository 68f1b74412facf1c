/*
 * Reports the mount skill level, stage, times count and power value.
 */
namespace NetProtocol
{
    public class QueryMountSkillResp
    {
        public byte lv;
        public byte stage;
        public int times;
        public int power;
    }
}
