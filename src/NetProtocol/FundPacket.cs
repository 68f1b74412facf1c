namespace NetProtocol
{
    /// <summary>Claim states of fund rewards.</summary>
    public static class FundPacket
    {
        public enum ReceiveState
        {
            NOT_RECEIVE = 0,
            CAN_RECEIVE = 1,
            GOT_IT = 2
        }
    }
}
