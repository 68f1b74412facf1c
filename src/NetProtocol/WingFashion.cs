/*
 * Describes one wing fashion by its id, level and time values.
 */
namespace NetProtocol
{
    public class WingFashion
    {
        public int id;
        public int lv;
        public int time;
    }
}
