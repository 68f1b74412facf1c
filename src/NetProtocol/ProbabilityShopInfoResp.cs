/*
 * Carries a shop type, pay count, refresh currency type and cost, and the probability shop
 * entries.
 */
namespace NetProtocol
{
    public class ProbabilityShopInfoResp
    {
        public byte type;
        public int pay_times;
        public string refresh_currency_type;
        public int refresh_currency_value;
        public ProbabilityShopInfo[] probability_shop_info;
    }
}
