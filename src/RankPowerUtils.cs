/// <summary>Billboard types.</summary>
public static class RankPowerUtils
{
    public enum PAIHANG
    {
        /// <summary>
        /// CHONGLOU is pinned to 13, so casting it to int gives 13 whatever the member order.
        /// </summary>
        CHONGLOU = 13
    }
}
