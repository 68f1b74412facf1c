// Stand-in for the PureMVC library: anything that can send a notification through the facade.
namespace PureMVC.Interfaces
{
    public interface INotifier
    {
        void SendNotification(string notificationName, object body = null, string type = null);
    }
}
