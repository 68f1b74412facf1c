/// <summary>Channels of the VIP loudspeaker; the values are emChannelType's.</summary>
public enum VipLoudspeakerChannel
{
    PRIMARY = (int)emChannelType.CHANNEL_TYPE_WORLD,
    PRIVATE = (int)emChannelType.CHANNEL_TYPE_PRIVATE_CHAT
}
