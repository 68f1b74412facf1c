using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using JsonFx.Json;
using PrireLin.Managers;
using PrireLin.Net.Sockets;

namespace PrireLin.Net.Protocol
{
    /// <summary>
    /// Base of every [Cmd] class. Code, description, reply and request type come from the
    /// class's CmdAttribute. A request is a PackageOut: the 12-byte big-endian header (length,
    /// code, sequence) and the request object as UTF-8 JSON by public field name (JsonFx); a
    /// reply body is read back into the reply type. Listeners are called with
    /// args[0] = error code (int) and args[1] = the reply.
    /// </summary>
    public class Command : ICommand
    {
        protected int _code;
        protected string _desc;
        protected Type _resultType;
        protected Type _requestType;

        private List<Delegate> _listeners = new List<Delegate>();

        public Command()
        {
            CmdAttribute cmd = Attribute.GetCustomAttribute(GetType(), typeof(CmdAttribute)) as CmdAttribute;
            if (cmd != null)
            {
                _code = cmd.code;
                _desc = cmd.desc;
                _resultType = cmd.type;
                _requestType = cmd.reqType;
            }
        }

        public int code
        {
            get { return _code; }
        }

        public string desc
        {
            get { return _desc; }
        }

        /// <summary>
        /// Builds the packet for data (no body when data is null) and hands it to
        /// NetManager.sendFunction (set by SocketManager) as (code, bytes).
        /// </summary>
        public void WritePackage(object data)
        {
            byte[] bytes = BuildPackage(data);
            if (NetManager.sendFunction != null)
            {
                NetManager.sendFunction(_code, bytes);
            }
            else
            {
                PrireLin.Log.Logger.Error("Command:WritePackage", "No send function for [" + _code + "," + _desc + "]");
            }
        }

        public byte[] BuildPackage(object data)
        {
            PackageOut package = new PackageOut(_code);
            if (data != null)
            {
                package.PushBytes(Encoding.UTF8.GetBytes(JsonWriter.Serialize(data)));
            }
            package.Pack();
            return package.ToByteArray();
        }

        /// <summary>
        /// Reads the body after the header into the reply type. A reply without a body gives a
        /// blank reply object; a request-only or untyped command gives null.
        /// </summary>
        public object ReadPackage(PackageIn package)
        {
            if (_resultType == null || _resultType == typeof(NetProtocol.NotExistResponse))
                return null;
            if (package.HasBody())
            {
                string text = Encoding.UTF8.GetString(package.PopBytes(package.bytesAvailable)).Trim();
                if (text.Length > 0)
                    return JsonReader.Deserialize(text, _resultType);
            }
            return Activator.CreateInstance(_resultType, true);
        }

        public void Notify(object[] parameters)
        {
            // A copy, so a listener may remove itself (one-shot listeners) while being called.
            Delegate[] listeners = _listeners.ToArray();
            for (int i = 0; i < listeners.Length; i++)
            {
                Delegate listener = listeners[i];
                EventListener eventListener = listener as EventListener;
                if (eventListener != null)
                {
                    eventListener(parameters);
                    continue;
                }
                int count = listener.Method.GetParameters().Length;
                object[] args = new object[count];
                Array.Copy(parameters, args, Math.Min(count, parameters.Length));
                try
                {
                    listener.DynamicInvoke(args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        public void AddProtocolEventListent(Delegate listener)
        {
            if (listener != null && !_listeners.Contains(listener))
                _listeners.Add(listener);
        }

        public void RemoveProtocolEventListent(Delegate listener)
        {
            if (listener != null)
                _listeners.Remove(listener);
        }
    }
}
