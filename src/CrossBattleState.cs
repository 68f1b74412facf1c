/// <summary>
/// What the right-hand side of the cross-server battle panel shows: nothing open, waiting for the
/// opening, can enter, already entered, or the re-entry cooldown.
/// </summary>
public enum CrossBattleState
{
    None,
    Waiting,
    CanEnter,
    HasEntered,
    ColdTime
}
