namespace PrireLin.Managers
{
    /// <summary>
    /// Handler of an EventManager event; it gets the arguments the dispatcher passed.
    /// </summary>
    public delegate void EventListener(params object[] args);
}
