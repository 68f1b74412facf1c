/// <summary>Careers as the server numbers them (PageCreateChar stores them as 100, 200, 300).</summary>
public enum Career
{
    WARRIOR = 100,
    MAGICIAN = 200,
    TAOIST = 300
}
