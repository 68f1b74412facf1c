/*
 * Only exposes a static EventListener field, sendFunction, shared process-wide.
 */
using UnityEngine;
using System.Net.Sockets;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using PrireLin.Loader;


namespace PrireLin.Net.Protocol {
    public class NetManager
    {
        public static EventListener sendFunction;
    }
}
