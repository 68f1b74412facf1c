/// <summary>Activation state of a god-equipment item.</summary>
public enum Godiequipactivestatus
{
    GOD_EQUIP_ACTIVE_STATUS_AVAILABLE = 1
}
