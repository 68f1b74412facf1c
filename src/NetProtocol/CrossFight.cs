namespace NetProtocol
{
    /// <summary>
    /// Per-player result of a cross-server battle. The h_ fields are ints, while rank and kingdom
    /// are bytes.
    /// </summary>
    public class FightPlayerResult                                //玩家在一场战斗结束后的的数据
    {
        ///<summary>
        /// Gets or sets the rank.
        ///</summary>
        public byte rank;
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the honor.
        ///</summary>
        public int honor;
        ///<summary>
        /// Gets or sets the point.
        ///</summary>
        public int point;
        ///<summary>
        /// Gets or sets the h_stone.
        ///</summary>
        public int h_stone;
        ///<summary>
        /// Gets or sets the h_kill.
        ///</summary>
        public int h_kill;
        ///<summary>
        /// Gets or sets the h_assist.
        ///</summary>
        public int h_assist;
        ///<summary>
        /// Gets or sets the h_rank.
        ///</summary>
        public int h_rank;
        ///<summary>
        /// Gets or sets the kingdom.
        ///</summary>
        public byte kingdom;
        ///<summary>
        /// Gets or sets the server_no.
        ///</summary>
        public short server_no;
        ///<summary>
        /// Gets or sets the vip.
        ///</summary>
        public short vip;
        ///<summary>
        /// Gets or sets the card.
        ///</summary>
        public short card;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    public class CrossFightEnterReq                               //进入跨服战场
    {
    }
}


namespace NetProtocol
{
    public class CrossFightMineHandReq                            //点击水晶矿物
    {
    }
}


namespace NetProtocol
{
    public class CrossFightQuitReq                                //退出跨服战场
    {
    }
}


namespace NetProtocol
{
    public class CrossFightRegisterReq                            //报名跨服战场
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Keep the class name spelled as it is, since it is matched by type name. time is the enter
    /// cooldown as an int.
    /// </summary>
    public class CorssFightRegisterCdResp                         //返回进入场景cd
    {
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public int time;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The t_ fields are shorts. The h_ and p_ fields are ints, so totals of different widths are
    /// mixed in one record.
    /// </summary>
    public class CrossFightMyInfoResp                             //跨服战场个人信息条
    {
        ///<summary>
        /// Gets or sets the kingdom.
        ///</summary>
        public byte kingdom;
        ///<summary>
        /// Gets or sets the t_kill.
        ///</summary>
        public short t_kill;
        ///<summary>
        /// Gets or sets the t_assist.
        ///</summary>
        public short t_assist;
        ///<summary>
        /// Gets or sets the t_stone.
        ///</summary>
        public short t_stone;
        ///<summary>
        /// Gets or sets the stone.
        ///</summary>
        public short stone;
        ///<summary>
        /// Gets or sets the h_kill.
        ///</summary>
        public int h_kill;
        ///<summary>
        /// Gets or sets the h_assist.
        ///</summary>
        public int h_assist;
        ///<summary>
        /// Gets or sets the h_stone.
        ///</summary>
        public int h_stone;
        ///<summary>
        /// Gets or sets the p_kill.
        ///</summary>
        public int p_kill;
        ///<summary>
        /// Gets or sets the p_assist.
        ///</summary>
        public int p_assist;
        ///<summary>
        /// Gets or sets the p_stone.
        ///</summary>
        public int p_stone;
    }
}


namespace NetProtocol
{
    public class CrossFightRegisterResp                           //返回报名状态
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public short id;
        ///<summary>
        /// Gets or sets the state.
        ///</summary>
        public byte state;
        ///<summary>
        /// Gets or sets the index.
        ///</summary>
        public short index;
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public int time;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// winner is a byte. The players array can be empty.
    /// </summary>
    public class CrossFightResultResp                             //跨服战场结果
    {
        ///<summary>
        /// Gets or sets the winner.
        ///</summary>
        public byte winner;
        ///<summary>
        /// Gets or sets the players.
        ///</summary>
        public FightPlayerResult[] players;
    }
}


namespace NetProtocol
{
    public class CrossFightSceneHonorResp                         //跨服战场总荣耀
    {
        ///<summary>
        /// Gets or sets the red honor.
        ///</summary>
        public int red_honor;
        ///<summary>
        /// Gets or sets the blue honor.
        ///</summary>
        public int blue_honor;
    }
}


namespace NetProtocol
{
    public class CrossFightSceneStateResp                         //跨服状态
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
        ///<summary>
        /// Gets or sets the end_time.
        ///</summary>
        public int end_time;
    }
}


namespace NetProtocol
{
    public class CrossFightStateResp                              //跨服状态
    {
        ///<summary>
        /// Gets or sets the is_open.
        ///</summary>
        public byte is_open;
    }
}
