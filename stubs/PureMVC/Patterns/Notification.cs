// Stand-in for the PureMVC library: a notification with a name, an optional body and an optional type.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; private set; }
        public object Body { get; private set; }
        public string Type { get; private set; }
    }
}
