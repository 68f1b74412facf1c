/*
 * Converts inventory items between the network GoodsInfoList form and the client-side
 * ClientGoodsInfo. On the way in, it also adds values looked up from config: strengthen bonuses
 * come from the item's base properties and the strengthen level's extraProperty percentage, and
 * spirit attributes come from the craft config. Conversion back to GoodsInfoList copies only the
 * fields the server form carries, so the config-derived data stays on the client side.
 */
using System.Linq;
using System.Collections.Generic;
using NetProtocol;
using System;
using PrireLin.Managers;

public class StoneProperty
{
    public string key;  //属性KEY
    public float value; //属性值

}
public class SpecialAttr
{
    public int effectId;          //特殊效果id
    public int data;                 //数据0是不开启
}

public class ClientGoodsInfo
{
    public Int64 id;
    public Int64 goods_id;
    public Int16 total;
    public Int16 bind;
    public Int16 location;
    public Byte strengthen;
    public Byte remain_strengthen;
    public Byte lock_status;
    public Int32 exp;
    public Byte stone_lv;
    public Byte is_random;
    public Byte spirit_lv;
    public Int32 recommended_price;
    /// <summary>
    /// 稀有度
    /// </summary>
    public Byte lucky;
    public Config.SpiritAttrEffect[] spirit_attr;
    public GoodsPropertyList[] property_list;
    public RandPropertyList[] rand_property_list;
    public NetProtocol.EquipSpecialEffect[] special_effect;
    public NetProtocol.EquipSpecialEffect[] effect_temp;

    public static ClientGoodsInfo fromGoodsInfoList(GoodsInfoList sg)
    {
        ClientGoodsInfo Info = new ClientGoodsInfo();

        Info.id = sg.id;
        Info.goods_id = sg.goods_id;
        Info.total = sg.total;
        Info.bind = sg.bind;
        Info.location = sg.location;
        Info.strengthen = sg.strengthen;
        Info.lucky = sg.lucky;

        // These fields are set to zero here rather than copied from sg.
        Info.remain_strengthen = 0;
        Info.lock_status = 0;
        Info.exp = 0;
        Info.stone_lv = 0;
        Info.is_random = 0;


        //装备炼化加成
        var smithList = new List<GoodsPropertyList>();
        var eftemp = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(sg.goods_id);

        var newStren = ManagerTemplate<CraftManager>.instance.GetStrenthenConfig(sg.strengthen);
        // When no strengthen config exists for this level, property_list stays null. When one
        // exists but extraProperty is 0, it becomes an empty array.
        if (newStren != null)
        {
            for (int i = 0; i < eftemp.equipAttr.addProperty.Count; i++)
            {
                if (newStren.extraProperty > 0)
                {

                    var smithAtt = new GoodsPropertyList();
                    // Enum.Parse throws if the config's propertyType string does not name a member
                    // of IntPropertyUpdateType.
                    PlayerProperty.IntPropertyUpdateType type = (PlayerProperty.IntPropertyUpdateType)
                        Enum.Parse(typeof(PlayerProperty.IntPropertyUpdateType), eftemp.equipAttr.addProperty[i].propertyType);
                    smithAtt.key = (Byte)type;
                    // The bonus is rounded up. With a base value of 155 and extraProperty 10, 155
                    // * 0.1 = 15.5 becomes 16; a base of 150 gives exactly 15.
                    smithAtt.value = (Int64)System.Math.Ceiling(eftemp.equipAttr.addProperty[i].propertyValue * (newStren.extraProperty / 100f));
                    smithList.Add(smithAtt);
                }

            }
            Info.property_list = smithList.ToArray();
        }


        //器灵加成
        Info.spirit_attr = ManagerTemplate<CraftManager>.instance.GetCraftSpirtiCfg((int)sg.id, sg.spirit_lv).ToArray();

        //服务器将数据拆分后是空
        Info.spirit_lv = sg.spirit_lv;

        //精炼加成
        Info.rand_property_list = sg.rand_property_list;

        Info.special_effect = sg.special_effect;
        Info.effect_temp = sg.effect_temp;
        Info.lucky = sg.lucky;
        return Info;
    }

    /// <summary>
    /// Builds an array of the same length, converting element by element in order. A null input
    /// makes Enumerable.Count throw.
    /// </summary>
    public static ClientGoodsInfo[] fromGoodsInfoLists(GoodsInfoList[] sgs)
    {
        ClientGoodsInfo[] Infos = new ClientGoodsInfo[Enumerable.Count(sgs)];

        for (int i = 0; i < Enumerable.Count(sgs); i++)
            Infos[i] = fromGoodsInfoList(sgs[i]);

        return Infos;
    }

    /// <summary>
    /// Lucky, property_list, spirit_attr, exp and the lock and stone fields are not written back.
    /// </summary>
    public static GoodsInfoList toGoodsInfoList(ClientGoodsInfo cg)
    {
        GoodsInfoList Info = new GoodsInfoList();

        Info.id = cg.id;
        Info.goods_id = cg.goods_id;
        Info.total = cg.total;
        Info.bind = cg.bind;
        Info.location = cg.location;

        Info.strengthen = cg.strengthen;
        Info.spirit_lv = cg.spirit_lv;
        Info.rand_property_list = cg.rand_property_list;

        Info.special_effect = cg.special_effect;
        Info.effect_temp = cg.effect_temp;
        

        return Info;
    }
}
