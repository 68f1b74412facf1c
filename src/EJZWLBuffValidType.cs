/// <summary>How a buff runs out (BuffIcon: 1 shows the time left, 2 the uses left, any other value nothing).</summary>
public enum EJZWLBuffValidType
{
    UN_KNOWN = 0,
    TIME_CD = 1,
    CHANCE_CD = 2
}
