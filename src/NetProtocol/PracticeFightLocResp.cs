/*
 * Holds a byte res, ids, career and sex shorts, power and hp ints, a byte vip, two PowerDetail
 * snapshots, two names and an outlook array; PracticeRobLocResp has the identical field list.
 */
namespace NetProtocol
{
    public class PracticeFightLocResp
    {
        public byte res;
        public int id;
        public long player_id;
        public int exp;
        public short career;
        public short sex;
        public int power;
        public int hp;
        public long guild_id;
        public byte vip;
        /// <summary>
        /// my_powers and his_powers are separate PowerDetail references, and either one stays null
        /// until assigned.
        /// </summary>
        public PowerDetail my_powers;
        public PowerDetail his_powers;
        public string name;
        public string guild_name;
        public OutlookPopertyList[] outlook;
    }
}
