/// <summary>
/// What a state's OnEvent returns: the state to switch to (GetName, GetType) and the switch itself
/// (Run), which StateMachine.Event calls when the named state is not the current one.
/// </summary>
public interface IEventResult
{
    string GetName();

    System.Type GetType();

    bool Run();
}
