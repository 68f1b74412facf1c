// Stand-in for the PureMVC library: the facade singleton over model (proxies), view (mediators and
// observers) and controller (commands).
using System;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade : IFacade
    {
        private static Facade instance;

        private readonly Model model;
        private readonly View view;
        private readonly Controller controller;

        protected Facade()
        {
            // Each Facade builds its own model, view and controller here, so a subclass instance
            // and Facade.Instance keep separate proxies, mediators and commands; standard PureMVC
            // shares singleton ones.
            model = new Model();
            view = new View();
            controller = new Controller(view);
        }

        public static Facade Instance
        {
            get
            {
                if (instance == null) instance = new Facade();
                return instance;
            }
        }

        public void RegisterProxy(IProxy proxy) { model.RegisterProxy(proxy); }
        public IProxy RetrieveProxy(string proxyName) { return model.RetrieveProxy(proxyName); }
        public IProxy RemoveProxy(string proxyName) { return model.RemoveProxy(proxyName); }
        public bool HasProxy(string proxyName) { return model.HasProxy(proxyName); }

        public void RegisterCommand(string notificationName, Type commandType) { controller.RegisterCommand(notificationName, commandType); }
        public void RemoveCommand(string notificationName) { controller.RemoveCommand(notificationName); }
        public bool HasCommand(string notificationName) { return controller.HasCommand(notificationName); }

        public void RegisterMediator(IMediator mediator) { view.RegisterMediator(mediator); }
        public IMediator RetrieveMediator(string mediatorName) { return view.RetrieveMediator(mediatorName); }
        public IMediator RemoveMediator(string mediatorName) { return view.RemoveMediator(mediatorName); }
        public bool HasMediator(string mediatorName) { return view.HasMediator(mediatorName); }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            view.NotifyObservers(new Notification(notificationName, body, type));
        }
    }
}
