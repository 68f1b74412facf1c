/// <summary>Careers by ItemManager's names; the values are Career's.</summary>
public enum CareerType
{
    WARRIOR = (int)Career.WARRIOR,
    SORCERER = (int)Career.MAGICIAN,
    TAOIST = (int)Career.TAOIST
}
