// Stand-in for the PureMVC library: the controller maps a notification name to a command type and
// runs a new instance of it for each such notification.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class Controller
    {
        private readonly View view;
        private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

        /// <summary>
        /// Takes its view as an argument here, whereas the library's controller fetches the view
        /// singleton itself.
        /// </summary>
        public Controller(View view)
        {
            this.view = view;
        }

        public void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (!commands.TryGetValue(notification.Name, out commandType)) return;
            ICommand command = (ICommand)Activator.CreateInstance(commandType);
            command.Execute(notification);
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            if (!commands.ContainsKey(notificationName))
                view.RegisterObserver(notificationName, ExecuteCommand, this);
            commands[notificationName] = commandType;
        }

        public void RemoveCommand(string notificationName)
        {
            if (!commands.Remove(notificationName)) return;
            view.RemoveObserver(notificationName, this);
        }

        public bool HasCommand(string notificationName)
        {
            // A null name gives false here, where the library's dictionary lookup throws.
            return notificationName != null && commands.ContainsKey(notificationName);
        }
    }
}
