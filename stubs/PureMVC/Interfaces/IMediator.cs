// Stand-in for the PureMVC library: a mediator that the view notifies of the notes it lists.
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    public interface IMediator : INotifier
    {
        string MediatorName { get; }
        object ViewComponent { get; set; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
        void OnRemove();
    }
}
