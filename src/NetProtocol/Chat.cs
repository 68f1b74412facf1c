namespace NetProtocol
{
    public class ItemSnapshot
    {
        ///<summary>
        /// Gets or sets the item_id.
        ///</summary>
        public long item_id;
        ///<summary>
        /// Gets or sets the item_type_id.
        ///</summary>
        public int item_type_id;
        ///<summary>
        /// Gets or sets the item_streng.
        ///</summary>
        public byte item_streng;
        ///<summary>
        /// Gets or sets the item_stone_lv.
        ///</summary>
        public byte item_stone_lv;
        ///<summary>
        /// Gets or sets the item_luck.
        ///</summary>
        public byte item_luck;
        ///<summary>
        /// Gets or sets the is_bind.
        ///</summary>
        public byte is_bind;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A player reference inside chat and tips messages.
    /// </summary>
    public class PlayerSnapshot
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the vip.
        ///</summary>
        public byte vip;
        ///<summary>
        /// Gets or sets the badge.
        ///</summary>
        public int badge;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A chat message as received. Voice, items and players are carried in separate optional
    /// fields, and any array can be null.
    /// </summary>
    public class RespChatInfo
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the charge_card_type.
        ///</summary>
        public short charge_card_type;
        ///<summary>
        /// Gets or sets the channel.
        ///</summary>
        public byte channel;
        ///<summary>
        /// Gets or sets the is_horn.
        ///</summary>
        public byte is_horn;
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public long time;
        ///<summary>
        /// Gets or sets the sound_length.
        ///</summary>
        public byte sound_length;
        ///<summary>
        /// Gets or sets the vip.
        ///</summary>
        public byte vip;
        ///<summary>
        /// Gets or sets the to_vip.
        ///</summary>
        public byte to_vip;
        ///<summary>
        /// Gets or sets the chat_param.
        ///</summary>
        public long chat_param;
        ///<summary>
        /// Gets or sets the talk_player_id.
        ///</summary>
        public long talk_player_id;
        ///<summary>
        /// Gets or sets the content_type.
        ///</summary>
        public byte content_type;
        ///<summary>
        /// Gets or sets the talk_player_sex.
        ///</summary>
        public byte talk_player_sex;
        ///<summary>
        /// Gets or sets the to_player_id.
        ///</summary>
        public long to_player_id;
        ///<summary>
        /// Gets or sets the badge.
        ///</summary>
        public int badge;
        ///<summary>
        /// Gets or sets the to_badge.
        ///</summary>
        public int to_badge;
        ///<summary>
        /// Gets or sets the scene_list.
        ///</summary>
        public int[] scene_list;
        ///<summary>
        /// Gets or sets the sound_url.
        ///</summary>
        public string sound_url;
        ///<summary>
        /// Gets or sets the talk_player_name.
        ///</summary>
        public string talk_player_name;
        ///<summary>
        /// Gets or sets the to_player_name.
        ///</summary>
        public string to_player_name;
        ///<summary>
        /// Gets or sets the content.
        ///</summary>
        public string content;
        ///<summary>
        /// Gets or sets the item_infos.
        ///</summary>
        public ItemSnapshot[] item_infos;
        ///<summary>
        /// Gets or sets the player_list.
        ///</summary>
        public PlayerSnapshot[] player_list;
        ///<summary>
        /// Gets or sets the icon_url.
        ///</summary>
        public string icon_url;
        ///<summary>
        /// Gets or sets the to_icon_url.
        ///</summary>
        public string to_icon_url;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A raw voice payload. data is a byte array.
    /// </summary>
    public class SoundType
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the data.
        ///</summary>
        public byte[] data;
    }
}


namespace NetProtocol
{
    public class SupportReqSnapshot
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the scene.
        ///</summary>
        public int scene;
        ///<summary>
        /// Gets or sets the timeout.
        ///</summary>
        public int timeout;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
        ///<summary>
        /// Gets or sets the sname.
        ///</summary>
        public string sname;
    }
}


namespace NetProtocol
{
    public class Team2Snapshot
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
        ///<summary>
        /// Gets or sets the team2_id.
        ///</summary>
        public long team2_id;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The trailing number is the interface id for this message. Keep it with the class if either
    /// one changes.
    /// </summary>
    public class BlackListReq                                     //传接口ID=7532
    {
    }
}


namespace NetProtocol
{
    public class ChatBlockCancelReq                               //传接口ID=6012
    {
        ///<summary>
        /// Gets or sets the player_id.
        ///</summary>
        public long player_id;
    }
}


namespace NetProtocol
{
    public class ChatBlockReq                                     //传接口ID=6011/6013
    {
        ///<summary>
        /// Gets or sets the player_id.
        ///</summary>
        public long player_id;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Outgoing chat. item_infos sends only long ids, while the reply carries full ItemSnapshot
    /// records.
    /// </summary>
    public class ChatReq                                          //传接口ID=4001
    {
        ///<summary>
        /// Gets or sets the channel.
        ///</summary>
        public byte channel;
        ///<summary>
        /// Gets or sets the is_horn.
        ///</summary>
        public byte is_horn;
        ///<summary>
        /// Gets or sets the sound_length.
        ///</summary>
        public byte sound_length;
        ///<summary>
        /// Gets or sets the chat_param.
        ///</summary>
        public long chat_param;
        ///<summary>
        /// Gets or sets the content_type.
        ///</summary>
        public byte content_type;
        ///<summary>
        /// Gets or sets the item_infos.
        ///</summary>
        public long[] item_infos;
        ///<summary>
        /// Gets or sets the content.
        ///</summary>
        public string content;
        ///<summary>
        /// Gets or sets the sound_url.
        ///</summary>
        public string sound_url;
    }
}


namespace NetProtocol
{
    public class ChatRequestHistoryReq                            //传接口ID=7003
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
        ///<summary>
        /// Gets or sets the para.
        ///</summary>
        public long para;
    }
}


namespace NetProtocol
{
    public class ChatRequestItemReq                               //传接口ID=7002
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public int id;
    }
}


namespace NetProtocol
{
    public class ChatRequestSoundReq                              //传接口ID=7001
    {
        ///<summary>
        /// Gets or sets the sound_id.
        ///</summary>
        public int sound_id;
    }
}


namespace NetProtocol
{
    public class GmCmdReq                                         //传接口ID=4002
    {
        ///<summary>
        /// Gets or sets the content.
        ///</summary>
        public string content;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Log text sent to the server, and LogResp.is_log answers it.
    /// </summary>
    public class LogReq                                           //传接口ID=2
    {
        ///<summary>
        /// Gets or sets the content.
        ///</summary>
        public string content;
    }
}


namespace NetProtocol
{
    public class BlackListResp                                    //传接口ID=7532
    {
        ///<summary>
        /// Gets or sets the black_list.
        ///</summary>
        public FriendInfo[] black_list;
    }
}


namespace NetProtocol
{
    public class ChatRequestHistoryResp                           //传接口ID=7003
    {
        ///<summary>
        /// Gets or sets the type.
        ///</summary>
        public byte type;
        ///<summary>
        /// Gets or sets the info_list.
        ///</summary>
        public RespChatInfo[] info_list;
    }
}


namespace NetProtocol
{
    public class ChatRequestItemResp                              //传接口ID=7002
    {
        ///<summary>
        /// Gets or sets the goods_info.
        ///</summary>
        public GoodsInfoList[] goods_info;
    }
}


namespace NetProtocol
{
    public class ChatRequestSoundResp                             //传接口ID=7001
    {
        ///<summary>
        /// Gets or sets the status.
        ///</summary>
        public byte status;
        ///<summary>
        /// Gets or sets the sound_id.
        ///</summary>
        public int sound_id;
        ///<summary>
        /// Gets or sets the sound_data.
        ///</summary>
        public byte[] sound_data;
    }
}


namespace NetProtocol
{
    public class ChatResp                                         //接收语音推送接口ID=3002
    {
        ///<summary>
        /// Gets or sets the resp_chat_info.
        ///</summary>
        public RespChatInfo resp_chat_info;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// The generic error reply names the failed protocol_id with a long error_code.
    /// </summary>
    public class CommonErrorResp
    {
        ///<summary>
        /// Gets or sets the protocol_id.
        ///</summary>
        public int protocol_id;
        ///<summary>
        /// Gets or sets the error_code.
        ///</summary>
        public long error_code;
    }
}


namespace NetProtocol
{
    public class LogResp                                          //传接口ID=2
    {
        ///<summary>
        /// Gets or sets the is_log.
        ///</summary>
        public byte is_log;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// A system tip. text_list and the snapshot arrays fill the tip template, and each can be null.
    /// </summary>
    public class TipsResp                                         //系统提示推送接口id=7533
    {
        ///<summary>
        /// Gets or sets the chat_id.
        ///</summary>
        public int chat_id;
        ///<summary>
        /// Gets or sets the tips_id.
        ///</summary>
        public int tips_id;
        ///<summary>
        /// Gets or sets the text_list.
        ///</summary>
        public string[] text_list;
        ///<summary>
        /// Gets or sets the player_list.
        ///</summary>
        public PlayerSnapshot[] player_list;
        ///<summary>
        /// Gets or sets the item_infos.
        ///</summary>
        public ItemSnapshot[] item_infos;
        ///<summary>
        /// Gets or sets the scene_list.
        ///</summary>
        public int[] scene_list;
        ///<summary>
        /// Gets or sets the team2_list.
        ///</summary>
        public Team2Snapshot[] team2_list;
        ///<summary>
        /// Gets or sets the support_req_list.
        ///</summary>
        public SupportReqSnapshot[] support_req_list;
    }
}
