/// <summary>Whether a treasure dig uses the double option (the request's flag).</summary>
public enum UseDouble
{
    NotUsed = 0,
    Used = 1
}
