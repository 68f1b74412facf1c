/*
 * Holds the wing's config id, star, power, current fashion, owned WingFashion list and
 * AttrProgress points.
 */
namespace NetProtocol
{
    /// <summary>
    /// The player's wing.
    /// </summary>
    public class WingGetResp
    {
        public int cfg_id;
        public byte star;
        public long power;
        public int fashion;
        public WingFashion[] fashions;
        public AttrProgress[] point;
    }
}
