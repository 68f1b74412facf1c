namespace NetProtocol
{
    /// <summary>Careers by the team protocol's names; the values are Career's.</summary>
    public enum ePlayerCareer
    {
        Warrior = (int)global::Career.WARRIOR,
        Wizard = (int)global::Career.MAGICIAN,
        Priest = (int)global::Career.TAOIST
    }
}
