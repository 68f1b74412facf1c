/// <summary>Storage locations of the goods requests, as ItemManager reads the replies (1 equipment, 3 gems, 4 bag, 5 warehouse, 6 mount equipment).</summary>
public enum EquipLocation
{
    EL_EQUIPMENT_CELL = 1,
    EL_STONE_CELL = 3,
    EL_BAGGAGE_CELL = 4,
    EL_STORAGEROOM_CELL = 5,
    EL_MOUNTEQUIP_CELL = 6
}
