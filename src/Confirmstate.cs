/// <summary>State of a god weapon.</summary>
public enum Confirmstate
{
    CONFIRM_STATE_OPEN = 1
}
