namespace Config
{
    /// <summary>Goods types (Goodscfg.type) of map drops: 1 equipment, 3 potion, 31 gem, 33 card crystal.</summary>
    public enum GODDSTYPE
    {
        GODDSTYPE_EQUIP = 1,
        GODDSTYPE_CHIP = 2,
        GODDSTYPE_MEDIC = 3,
        GODDSTYPE_GOLD = 4,
        GODDSTYPE_STONE = 31,
        GODDSTYPE_CARDCRYSTAL = 33
    }
}
