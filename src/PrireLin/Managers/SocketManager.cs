using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PrireLin.Interfaces;
using PrireLin.Net.Protocol;
using PrireLin.Net.Sockets;
using PrireLin.Log;

namespace PrireLin.Managers
{
    /// <summary>
    /// The client's one TCP connection (account server, then game server). A worker thread
    /// connects and cuts the stream into packets by the first header int (total length incl. the
    /// 12-byte header). Everything it sees is queued and handed on from Update on the main thread:
    /// SOCKET_CONNECT / SOCKET_CLOSE / SOCKET_ERROR through EventManager, and each packet, its
    /// body read by the code's Command, to ProtocolManager.SendNotifyListener(code, errCode, resp).
    /// It stays registered as a tick object so the engine keeps running while packets may come.
    /// </summary>
    public class SocketManager : ITickObject
    {
        public const string SOCKET_CONNECT = "SOCKET_CONNECT";
        public const string SOCKET_CLOSE = "SOCKET_CLOSE";
        public const string SOCKET_ERROR = "SOCKET_ERROR";
        public const string DISCONNECT_SHOW_PANEL = "DISCONNECT_SHOW_PANEL";

        /// <summary>Codes kept in TimeManager's CurPackageInCode/CurPackageOutCode.</summary>
        private const int KEEP_CODES = 10;

        private class Item
        {
            public int generation;
            public string eventName;
            public byte[] packet;
        }

        private static SocketManager _instance = new SocketManager();

        public static SocketManager instance
        {
            get { return _instance; }
        }

        private Socket _socket = NewSocket();
        private readonly object _lock = new object();
        private Queue<Item> _items = new Queue<Item>();
        /// <summary>Bumped by every Connect and Close; items of an older connection are dropped.</summary>
        private int _generation;
        private bool _connected;
        private volatile bool _dropped = true;
        private ZALMERIOBaseEngine _tickEngine;

        private static Socket NewSocket()
        {
            return new Socket(AddressFamily.InterNetwork, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
        }

        /// <summary>Never null; not connected before the first Connect.</summary>
        public Socket socket
        {
            get { return _socket; }
        }

        /// <summary>Connected as announced on the main thread (SOCKET_CONNECT sent, no close since).</summary>
        public bool IsConnected
        {
            get { return _connected; }
        }

        /// <summary>The connection is up right now, as the receive thread last saw it.</summary>
        public bool IsConnectedReal
        {
            get { return _socket.Connected && !_dropped; }
        }

        public void Init()
        {
            NetManager.sendFunction = _OnSend;
            _EnsureTick();
        }

        private void _EnsureTick()
        {
            ZALMERIOBaseEngine engine = ZALMERIOBaseEngine.instance;
            if (engine != null && engine != _tickEngine)
            {
                ZALMERIOBaseEngine.AddTickObject(this);
                _tickEngine = engine;
            }
        }

        /// <summary>
        /// Closes any open connection silently, then connects on a worker thread; the outcome
        /// comes as SOCKET_CONNECT, or SOCKET_CLOSE and SOCKET_ERROR, from Update.
        /// </summary>
        public void Connect(string host, int port)
        {
            Close(false);
            NetManager.sendFunction = _OnSend;
            _EnsureTick();

            IPAddress address;
            Socket socket = IPAddress.TryParse(host, out address)
                ? new Socket(address.AddressFamily, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp)
                : NewSocket();
            int generation;
            lock (_lock)
            {
                _socket = socket;
                _dropped = false;
                generation = _generation;
            }
            Thread thread = new Thread(() => _Run(socket, host, port, generation));
            thread.IsBackground = true;
            thread.Name = "SocketManager";
            thread.Start();
        }

        private void _Run(Socket socket, string host, int port, int generation)
        {
            try
            {
                socket.Connect(host, port);
            }
            catch (Exception e)
            {
                Logger.Error("SocketManager:Connect", host + ":" + port + " " + e.Message);
                _Enqueue(generation, SOCKET_CLOSE, null);
                _Enqueue(generation, SOCKET_ERROR, null);
                return;
            }
            _Enqueue(generation, SOCKET_CONNECT, null);

            byte[] header = new byte[PackageIn.HEADER_SIZE];
            try
            {
                while (_ReadFully(socket, header, 0, header.Length))
                {
                    int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                    if (length < PackageIn.HEADER_SIZE)
                        throw new Exception("bad packet length " + length);
                    byte[] packet = new byte[length];
                    Buffer.BlockCopy(header, 0, packet, 0, header.Length);
                    if (!_ReadFully(socket, packet, header.Length, length - header.Length))
                        break;
                    _Enqueue(generation, null, packet);
                }
            }
            catch (Exception e)
            {
                if (generation == _generation)
                    Logger.Error("SocketManager:Receive", e.Message);
            }
            _Enqueue(generation, SOCKET_CLOSE, null);
        }

        private static bool _ReadFully(Socket socket, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = socket.Receive(buffer, offset, count, SocketFlags.None);
                if (n <= 0)
                    return false;
                offset += n;
                count -= n;
            }
            return true;
        }

        private void _Enqueue(int generation, string eventName, byte[] packet)
        {
            lock (_lock)
            {
                if (generation != _generation)
                    return;
                if (eventName == SOCKET_CLOSE)
                    _dropped = true;
                Item item = new Item();
                item.generation = generation;
                item.eventName = eventName;
                item.packet = packet;
                _items.Enqueue(item);
            }
        }

        /// <summary>
        /// Close(false) is silent; Close(true) sends SOCKET_CLOSE if a connection was open or
        /// being made. Packets not yet handed on are dropped.
        /// </summary>
        public void Close(bool notify)
        {
            bool wasOpen;
            Socket socket;
            lock (_lock)
            {
                wasOpen = _connected || !_dropped;
                _generation++;
                _items.Clear();
                _connected = false;
                _dropped = true;
                socket = _socket;
            }
            try
            {
                if (socket.Connected)
                    socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            socket.Close();
            if (notify && wasOpen)
                EventManager.instance.DispatchEvent(this, SOCKET_CLOSE);
        }

        /// <summary>Sends through ProtocolManager (the code's Command writes the packet).</summary>
        public void SendMessage(int code, object data)
        {
            ProtocolManager.instance.SendMessage(code, data);
        }

        /// <summary>NetManager.sendFunction: args = (int code, byte[] packet).</summary>
        private void _OnSend(params object[] args)
        {
            int code = (int)args[0];
            byte[] bytes = (byte[])args[1];
            Socket socket = _socket;
            try
            {
                socket.Send(bytes);
            }
            catch (Exception e)
            {
                Logger.Error("SocketManager:Send", code + " " + e.Message);
                return;
            }
            TimeManager time = TimeManager.instance;
            time.CurPackageOutTime = time.CurLocalTimeSec();
            _Keep(time.CurPackageOutCode, code);
        }

        private static void _Keep(List<long> codes, int code)
        {
            codes.Add(code);
            if (codes.Count > KEEP_CODES)
                codes.RemoveAt(0);
        }

        /// <summary>Main thread: hands on what the worker thread queued.</summary>
        public void Update()
        {
            while (true)
            {
                Item item;
                lock (_lock)
                {
                    if (_items.Count == 0)
                        return;
                    item = _items.Dequeue();
                    if (item.generation != _generation)
                        continue;
                    if (item.eventName == SOCKET_CONNECT)
                        _connected = true;
                    else if (item.eventName == SOCKET_CLOSE)
                        _connected = false;
                }
                if (item.packet != null)
                    _Receive(item.packet);
                else
                    EventManager.instance.DispatchEvent(this, item.eventName);
            }
        }

        private void _Receive(byte[] packet)
        {
            PackageIn package = new PackageIn(packet, 0, packet.Length);
            TimeManager time = TimeManager.instance;
            time.CurPackageInTime = time.CurLocalTimeSec();
            _Keep(time.CurPackageInCode, package.code);

            ICommand command = ProtocolManager.instance.GetCommand(package.code);
            if (command == null)
            {
                Logger.Debug("SocketManager:Receive", "no command for " + package.code);
                return;
            }
            object resp;
            try
            {
                resp = command.ReadPackage(package);
            }
            catch (Exception e)
            {
                Logger.Error("SocketManager:Receive", "[" + package.code + "," + command.desc + "] " + e.Message);
                return;
            }
            ProtocolManager.instance.SendNotifyListener(package.code, package.errCode, resp);
        }
    }
}
