using System;
using PrireLin.Net.Sockets;

namespace PrireLin.Net.Protocol
{
    /// <summary>
    /// One protocol code: writes its request, reads its reply and notifies its listeners.
    /// </summary>
    public interface ICommand
    {
        int code { get; }
        string desc { get; }
        void WritePackage(object data);
        object ReadPackage(PackageIn package);
        void Notify(object[] parameters);
        void AddProtocolEventListent(Delegate listener);
        void RemoveProtocolEventListent(Delegate listener);
    }
}
