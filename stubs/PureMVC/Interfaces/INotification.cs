// Stand-in for the PureMVC library: the notification a notifier sends (name, body, type).
namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; }
        string Type { get; }
    }
}
