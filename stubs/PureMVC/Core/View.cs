// Stand-in for the PureMVC library: the view keeps the mediators and, per notification name, the
// observers (mediators that list the note, and the controller for a registered command) in the order
// they were registered.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class View
    {
        private sealed class Observer
        {
            public Action<INotification> Notify;
            public object Context;
        }

        private readonly Dictionary<string, IMediator> mediators = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, List<Observer>> observers = new Dictionary<string, List<Observer>>();

        public void RegisterObserver(string notificationName, Action<INotification> notify, object context)
        {
            List<Observer> list;
            if (!observers.TryGetValue(notificationName, out list))
            {
                list = new List<Observer>();
                observers[notificationName] = list;
            }
            list.Add(new Observer { Notify = notify, Context = context });
        }

        public void RemoveObserver(string notificationName, object context)
        {
            List<Observer> list;
            if (!observers.TryGetValue(notificationName, out list)) return;
            // Removes every observer with this context, whereas the library removes only the first
            // match and stops, since it holds one per context in a list.
            list.RemoveAll(o => o.Context == context);
            if (list.Count == 0) observers.Remove(notificationName);
        }

        public void NotifyObservers(INotification notification)
        {
            List<Observer> list;
            if (!observers.TryGetValue(notification.Name, out list)) return;
            // A copy, so an observer may register or remove observers while the note goes round.
            foreach (Observer observer in list.ToArray())
                observer.Notify(notification);
        }

        public void RegisterMediator(IMediator mediator)
        {
            if (mediators.ContainsKey(mediator.MediatorName)) return;
            mediators[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
                foreach (string name in interests)
                    RegisterObserver(name, mediator.HandleNotification, mediator);
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            IMediator mediator;
            // A null name gives null here, where the library's dictionary lookup throws.
            return mediatorName != null && mediators.TryGetValue(mediatorName, out mediator) ? mediator : null;
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator = RetrieveMediator(mediatorName);
            if (mediator == null) return null;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
                foreach (string name in interests)
                    RemoveObserver(name, mediator);
            mediators.Remove(mediatorName);
            mediator.OnRemove();
            return mediator;
        }

        public bool HasMediator(string mediatorName)
        {
            return mediatorName != null && mediators.ContainsKey(mediatorName);
        }
    }
}
