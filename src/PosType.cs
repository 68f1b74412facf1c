/// <summary>Position kind of an equipped skill.</summary>
public enum PosType
{
    EQUIP = 1
}
