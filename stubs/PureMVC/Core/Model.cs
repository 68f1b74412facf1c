// Stand-in for the PureMVC library: the model keeps the proxies by name.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class Model
    {
        private readonly Dictionary<string, IProxy> proxies = new Dictionary<string, IProxy>();

        public void RegisterProxy(IProxy proxy)
        {
            proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            // A null name gives null here, where the library's dictionary lookup throws.
            return proxyName != null && proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
        }

        public IProxy RemoveProxy(string proxyName)
        {
            IProxy proxy = RetrieveProxy(proxyName);
            if (proxy == null) return null;
            proxies.Remove(proxyName);
            proxy.OnRemove();
            return proxy;
        }

        public bool HasProxy(string proxyName)
        {
            return proxyName != null && proxies.ContainsKey(proxyName);
        }
    }
}
