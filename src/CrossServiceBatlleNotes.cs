/// <summary>
/// Notification type and name strings shared by the battle command, proxy and mediator.
/// </summary>
public class CrossServiceBatlleNotes
{
    public const string START_BATTLE_REQ = "START_BATTLE_REQ";
    public const string START_BATTLE_COMP = "START_BATTLE_COMP";    
    public const string ENTER_BATTLE_REQ = "ENTER_BATTLE_REQ";
}
