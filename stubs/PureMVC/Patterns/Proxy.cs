// Stand-in for the PureMVC library: a named proxy holding its data, kept by the model.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Proxy : Notifier, IProxy
    {
        public const string NAME = "Proxy";

        public Proxy(string proxyName = null, object data = null)
        {
            ProxyName = proxyName ?? NAME;
            Data = data;
        }

        public string ProxyName { get; private set; }
        public object Data { get; set; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
