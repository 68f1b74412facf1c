// Stand-in for the PureMVC library: the base of mediators, proxies and commands; reaches the facade
// and sends notifications through it.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notifier : INotifier
    {
        // Typed Facade (not IFacade) so that `Facade.Instance` in subclasses still names the class.
        protected Facade Facade
        {
            get { return PureMVC.Patterns.Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.SendNotification(notificationName, body, type);
        }
    }
}
