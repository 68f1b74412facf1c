namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public static class Protocol
    {
        /// <summary>Team message codes.</summary>
        public enum MSG_TYPE
        {
            CREATE_TEAM_REQ = 13024,
            INVITE_PLAYER_REQ = 13025,
            RSP_INVITE_REQ = 13026,
            PETITION_REQ = 13027,
            RSP_PETITION_REQ = 13028,
            TRANS_TEAM_LEADER_REQ = 13029,
            KICK_TEAM_REQ = 13030,
            QUIT_TEAM_REQ = 13031,
            RANDOM_JOIN_REQ = 13023,
            NEARBY_TEAM_INFO_REQ = 13034,
            GET_PLAYER_SCENE_POSITION_REQ = 13035,
            NEARBY_PLAYER_REQ = 13402,
        }
        public const int CM_GET_VIP_AWARD = 13070;
        public const int SM_GOODS_STORE_MOVETO_BAG = 15152;
        public const int SM_GOODS_STORE_SORT = 15532;
        public const int SM_PlayerGetVipDailyRewards = 13387;
    }
}
