/// <summary>Goods types (Goodscfg.type) by ItemManager's names; the values are GoodsType's where it has them (13 is the mount equipment ItemManager equips through the mount panel, 31 the gems it sorts).</summary>
public enum ItemTypeEnum
{
    EQUIP_ITEM = (int)GoodsType.EQUIP,
    MOUNT_EQUIP_ITEM = 13,
    GEM_ITEM = 31
}
