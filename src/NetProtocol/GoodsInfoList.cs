namespace NetProtocol
{
    /// <summary>
    /// One item as the server sends it (ClientGoodsInfo.fromGoodsInfoList reads it).
    /// </summary>
    public class GoodsInfoList
    {
        public long id;
        public long goods_id;
        public short total;
        public short bind;
        public short location;
        public byte strengthen;
        public byte spirit_lv;
        public byte lucky;
        public int recommended_price;
        public RandPropertyList[] rand_property_list;
        public EquipSpecialEffect[] special_effect;
        public EquipSpecialEffect[] effect_temp;
    }
}
