using System.Collections.Generic;

/// <summary>
/// Chat send payload; field comments give meaning of each value.
/// </summary>
public class SendChatMSG
{
    /// <summary>
    /// Numeric values are fixed, as channel is sent as a byte.
    /// </summary>
    public enum ChatType
    {
        /// <summary>
        /// Not a chat channel
        /// </summary>
        none = 0,

        /// <summary>
        /// World chat channel
        /// </summary>
        World = 1,

        /// <summary>
        /// Guild chat channel
        /// </summary>
        Guild = 2,

        /// <summary>
        /// Team chat channel
        /// </summary>
        Team = 3,

        /// <summary>
        /// Private chat channel
        /// </summary>
        Private = 4,

        /// <summary>
        /// Scene chat channel
        /// </summary>
        Scene = 5,

        /// <summary>
        /// System chat channel
        /// </summary>
        System = 6,
    };

    /// <summary>Content types as sent (typed text is 2).</summary>
    public enum ContentType { Text = 2 }

    public string msg; // 聊天内容
    public byte channel; // 聊天频道
    public byte contentType; // 内容类型
    public long param; // contentType参数
    public List<long> items;  // 承载的item对象
    public byte[] microInput;
    public byte soundTime; // 语音持续时间
    public byte vip; // vip等级
    public string soundUrl; // 语音url
    public byte isHorn; // 使用小喇叭
}
