// Stand-in for the PureMVC library: a command the controller runs for the notification it is registered under.
namespace PureMVC.Interfaces
{
    public interface ICommand : INotifier
    {
        void Execute(INotification notification);
    }
}
