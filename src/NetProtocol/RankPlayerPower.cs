namespace NetProtocol
{
    /// <summary>
    /// One row of a ranking.
    /// </summary>
    public class RankPlayerPower
    {
        public long id;
        public short rank;
        public string name;
        public string guild_name;
        public short career;
        public byte sex;
        public short level;
        public int power;
        public int badge;
    }
}
