/// <summary>Kinds of map collectables.</summary>
public enum eFlagType
{
    INT_TASK = 1
}
