/*
 * Singleton registry that maps integer protocol codes to ICommand objects and routes message
 * traffic through them. Init scans an assembly for classes carrying CmdAttribute and registers one
 * instance per code, and listeners are then attached to or removed from those commands by code.
 * Outgoing messages go through the command's WritePackage while the socket is connected and no
 * offline sender is connecting; otherwise they are handed to offlineSender. Incoming notifications
 * are queued by SendNotifyListener, except heartbeat replies, which are dispatched at once, and
 * Update drains the queue within a per-call time budget. The optional send and receive handlers
 * get the code after each dispatched message.
 */
using System;
using UnityEngine;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using System.Collections.Generic;
using System.Reflection;
using PrireLin.Log;

namespace PrireLin.Managers
{
	public class ProtocolManager
	{
		/// <summary>
		/// Optional callbacks set by RegistHandler; each is called with the protocol code after a
		/// command writes (send) or is notified (receive), and is skipped while null.
		/// </summary>
		private CmdHandler _sendHandler;
		private CmdHandler _receiveHandler;

		/// <summary>
		/// One command per code; the first registration wins, see AddCommand.
		/// </summary>
		private IDictionary<int, ICommand> _commands = new Dictionary<int, ICommand>();

		/// <summary>
		/// When set, SendMessage routes through this instead of the socket if the socket is down or
		/// IsConnecting returns true.
		/// </summary>
		public Interfaces.IOfflineSender offlineSender;

        /// <summary>
        /// Received notifications waiting for Update; heartbeat replies never enter it.
        /// </summary>
        private Queue<CommandNotify> commandNotifies = new Queue<CommandNotify>();

        private int commandHanderCount;

        private bool isInit;

        /// <summary>
        /// When true, Update stops draining once maxProtocolTime has elapsed and leaves the rest
        /// queued for the next call.
        /// </summary>
        private bool isLimitProtocol = true;
        /// <summary>
        /// 毫秒
        /// </summary>
        private long maxProtocolTime = 30;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ProtocolManager()
		{
			// The static initializer below constructs the only instance while _instance is still
			// null, so that call passes; any later new throws.
			if (_instance != null) {
				throw new UnityException("Error: Please use instance to get ProtocalManager.");
			}
		}

		private static ProtocolManager _instance = new ProtocolManager();

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static ProtocolManager instance {
			get {
				return _instance;
			}
		}

		/// <summary>
		/// 注册完整的请求包处理程序
		/// </summary>
		public void RegistHandler(CmdHandler sendHandler, CmdHandler receiveHandler)
		{
			_sendHandler = sendHandler;
			_receiveHandler = receiveHandler;
		}

		/// <summary>
		/// Inits this instance.
		/// </summary>
		public void Init(Assembly assembly)
		{
			// Commands must be registered before listeners are added or messages sent, because
			// those calls look commands up by code and silently ignore unknown codes.
			_Inject(assembly);

            isInit = true;
		}

		/// <summary>
		/// 初始化所有协议
		/// </summary>
		/// <param name="assembly"> 协议所在的Assembly</param>
		private void _Inject(Assembly assembly)
		{
			Type[] types = assembly.GetTypes();

			foreach (Type type in types) {

				// Types without CmdAttribute are skipped; the attribute's own code is not used,
				// the key comes from the created command's code.
				var attrs = Attribute.GetCustomAttribute(type, typeof(CmdAttribute));

                CmdAttribute cmd = attrs as CmdAttribute;

				if (cmd == null)
					continue;

				// Types whose created instance does not implement ICommand give null and are
				// skipped.
				ICommand command = type.Assembly.CreateInstance(type.FullName) as ICommand;

				if (command == null)
					continue;

                AddCommand(command);

			}

		}

        public void AddCommand(ICommand command)
        {
            // A duplicate code keeps the existing command and only logs the newcomer, so
            // registration order decides which class handles a code.
            if (_commands.ContainsKey(command.code))
            {
                Logger.Debug(string.Empty, "协议号:[" + command.code + ", " + command.desc + "] 已存在 ");
                return;
            }
            
            _commands[command.code] = command;

        }

		public static void AddListener(int code, EventListener handler)
		{
			_instance.AddProtocolListent<EventListener>(code, handler);

		}

		public static void AddListener<T>(int code, T handler)
		{
			_instance.AddProtocolListent<T>(code, handler);
		}

		/// <summary>
		/// The handler is cast with as Delegate, so a T that is not a delegate type reaches the
		/// command as null; unknown codes are ignored without error.
		/// </summary>
		public void AddProtocolListent<T>(int code, T handler)
		{
			var command = GetCommand(code);
			if (command != null) {
				command.AddProtocolEventListent(handler as System.Delegate);
			}
		}

		public void AddProtocolListent(int code, EventListener handler)
		{
			this.AddProtocolListent<EventListener>(code, handler);
		}

		public static void RemoveListener(int code, EventListener handler)
		{
			_instance.RemoveProtocolListent<EventListener>(code, handler);
		}

		public static void RemoveListener<T>(int code, T handler)
		{
			_instance.RemoveProtocolListent<T>(code, handler);
		}

		/// <summary>
		/// Mirrors AddProtocolListent: unknown codes do nothing, and the handler is passed on as a
		/// Delegate.
		/// </summary>
		public void RemoveProtocolListent<T>(int code, T handler)
		{
			var command = GetCommand(code);
			if (command != null) {
				command.RemoveProtocolEventListent(handler as System.Delegate);
			}
		}

		public void RemoveProtocolListent(int code, EventListener handler)
		{
			this.RemoveProtocolListent<EventListener>(code, handler);
		}

		public static void Send(int code, object data = null)
		{
            _instance.SendMessage(code, data);
		}

		public void SendMessage<T>(int code, T data)
		{
			SendMessage(code, (object)data);
		}

		/// <summary>
		/// 发送请求
		/// </summary>
		/// <param name="code"> 协议码</param>
		/// <param name="data"> 数据</param>
		/// <returns></returns>
		public void SendMessage(int code, object data = null)
		{
			// The socket path needs both a connected socket and no offline sender mid-connect; a
			// connected socket with IsConnecting returning true still goes offline.
			bool isOfflineConnecting = this.offlineSender != null && this.offlineSender.IsConnecting();
			if (SocketManager.instance.socket.Connected
				&& !isOfflineConnecting) {

                // An unregistered code is dropped on the socket path without logging and without
                // calling the send handler.
                ICommand command = GetCommand(code);
                if (command != null)
                {
                    Logger.Debug(string.Empty, "Socket send: [" + code + "," + command.desc + "]");
                    command.WritePackage(data);
                    if (_sendHandler != null)
                        _sendHandler(code);

                }

			} else {
				// The offline path does not consult the command table, so any code is forwarded
				// unchanged.
				if (this.offlineSender != null) {
					this.offlineSender.Send(code, data);
				} else {
					Logger.Error("ProtocolManager:SendMessage", "Offline and not exist OfflineSender!");
				}
			}
		}

        public void SendNotifyListener(int code, params object[] parameters)
        {
            // Heartbeat replies bypass the queue so they are handled at once and are not delayed
            // behind a backlog that Update's time budget holds back.
            if (code == NetProtocol.CommandCode.HEART_BEAT_RESP)
            {
                //优先级比较高 直接发送 不排队 不影响其他消息
                ICommand command = GetCommand(code);

                if (command != null)
                {
                    command.Notify(parameters);
                    if (_receiveHandler != null)
                        _receiveHandler(code);

                }
            }
            else
            {
                // Other codes are only queued here; their listeners run during later Update calls,
                // in arrival order.
                CommandNotify cNotify = new CommandNotify();
                cNotify.code = code;
                cNotify.parameters = parameters;

                commandNotifies.Enqueue(cNotify);
            }
        }

        public ICommand GetCommand(int code)
        {
            // Unknown codes give null instead of throwing.
            if (_commands.ContainsKey(code))
            {
                return _commands[code];
            }

            return null;
        }

        public void Update()
        {
            // Start time for the time budget, sampled once per call.
            long curssTime = TimeManager.instance.CurServerTime();

            while (commandNotifies.Count > 0)
            {
                CommandNotify cNotify = commandNotifies.Dequeue();
                if (cNotify != null)
                {
                    // Exceptions from a command or its listeners are reported through
                    // HttpUtil.ReportError and swallowed, so one failing notification does not
                    // stop the rest of the queue.
                    try
                    {
                        int code = cNotify.code;
                        ICommand command = GetCommand(code);
                        if (ZALMERIOBaseEngine.IS_DEBUG)
                        {
                            JZLog.Log("Socket Receive: [0x" + code + "," + command.desc + "]", code.ToString());

                        }
                        if (command != null)
                        {
                            command.Notify(cNotify.parameters);
                            if (_receiveHandler != null)
                                _receiveHandler(code);
                        }
                    }
                    catch(Exception e)
                    {
                        string errorStr = "protocol notify error " + e.Message + "\n" + e.StackTrace;
                       
                        //send error info
                        HttpUtil.ReportError(errorStr);
                    }

                    // The budget is checked after each notification, so at least one is handled
                    // per call; e.g. starting at 1000 with a 30 budget, a third notification
                    // finishing at 1031 returns with the rest still queued.
                    if (isLimitProtocol && TimeManager.instance.CurServerTime() - curssTime >= maxProtocolTime )
                        return;
                }
            }
        }

        /// <summary>
        /// Alias for the login reward response code so callers can reach it through
        /// ProtocolManager.
        /// </summary>
        public const int PLAYER_LOGIN_REWARD_DATA_RESP = NetProtocol.CommandCode.PLAYER_LOGIN_REWARD_DATA_RESP;

        /// <summary>Friend and invite message codes.</summary>
        public static class ProtocoIDs
        {
            /// <summary>
            /// Names here do not always match the CommandCode names, e.g. FRIEND_LIST is
            /// FRIEND_SELECT_REQ and TAKE_RETURN_ITEM is GET_INVITE_REWARD_REQ.
            /// </summary>
            public const int FRIEND_FIND = NetProtocol.CommandCode.FRIEND_FIND_REQ;
            public const int FRIEND_ADD = NetProtocol.CommandCode.FRIEND_ADD_REQ;
            public const int FRIEND_LIST = NetProtocol.CommandCode.FRIEND_SELECT_REQ;
            public const int FRIEND_DEL = NetProtocol.CommandCode.FRIEND_DEL_REQ;
            public const int FRIEND_ENEMYLOOK = NetProtocol.CommandCode.FRIEND_USE_TRACKING_REQ;
            public const int RECOMMEND = NetProtocol.CommandCode.FRIEND_RECOMMEND_REQ;
            public const int BLESSING = NetProtocol.CommandCode.BLESSING_REQ;
            public const int INVITE_AWARD = NetProtocol.CommandCode.INVITE_REWARD_REQ;
            public const int INVITE_CODE = NetProtocol.CommandCode.INVITE_INFO_REQ;
            public const int SUBMIT_INVITE_CODE = NetProtocol.CommandCode.INVITE_SUBMIT_REQ;
            public const int FRIEND_INVITE_LIST = NetProtocol.CommandCode.INVITE_LIST_REQ;
            public const int TAKE_RETURN_ITEM = NetProtocol.CommandCode.GET_INVITE_REWARD_REQ;
        }

        /// <summary>Wish and blessing message codes.</summary>
        public static class TYPE
        {
            /// <summary>
            /// Each constant only re-exports a NetProtocol.CommandCode value under a C2G_ prefixed
            /// name.
            /// </summary>
            public const int C2G_WISHING_GET_WIHES_REQ = NetProtocol.CommandCode.WISHING_LIST_REQ;
            public const int C2G_WISHING_REQ = NetProtocol.CommandCode.WISHING_REQ;
            public const int C2G_SEEKING_BLESSINGS_REQ = NetProtocol.CommandCode.SEEKING_BLESSINGS_REQ;
            public const int C2G_WISHING_REWARD_REQ = NetProtocol.CommandCode.WISHING_REWARD_REQ;
            public const int C2G_BLESSING_LIST_REQ = NetProtocol.CommandCode.BLESSING_LIST_REQ;
            public const int C2G_BLESSING_REFRESH_REQ = NetProtocol.CommandCode.BLESSING_REFRESH_REQ;
        }
	}
}
