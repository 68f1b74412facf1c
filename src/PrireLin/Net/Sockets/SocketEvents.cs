using System.Net;
using System.Net.Sockets;
using System;

namespace PrireLin.Net.Sockets
{
	/// <summary>
	/// Represent the method that will handle the <c>Connected</c> event of an 
	/// <seealso cref="NetSocket"/> object.
	/// </summary>
	public class NetSocketConnectedEventArgs
	{
		/// <summary>
		/// Event argument indicating the <seealso cref="IPAddress">IP</seealso>
		/// of the remote host.
		/// </summary>
		public IPAddress SourceIP;
		public NetSocketConnectedEventArgs(IPAddress ip)
		{
			// The address is stored as given; null is not rejected.
			SourceIP = ip;
		}
	}

	/// <summary>
	/// Represent the method that will handle the <c>Disconnected</c> event of an 
	/// <seealso cref="NetSocket"/> object.
	/// </summary>
	public class NetSocketDisconnectedEventArgs
	{
		/// <summary>
		/// Event argument indicating the reason of the disconnection.
		/// </summary>
		public String Reason;
		public NetSocketDisconnectedEventArgs(string reason)
		{
			// The reason text is stored as given, with no check for null or empty.
			Reason = reason;
		}
	}

	/// <summary>
	/// Represent the method that will handle the <c>StateChanged</c> event of an 
	/// <seealso cref="NetSocket"/> object.
	/// </summary>
	public class NetSockStateChangedEventArgs
	{
		/// <summary>
		/// Event argument indicating the new state of the socket.
		/// </summary>
		public SocketState NewState;
		/// <summary>
		/// Event argument indicating the old state of the socket.
		/// </summary>
		public SocketState PrevState;
		public NetSockStateChangedEventArgs(SocketState newState, SocketState prevState)
		{
			// Both states are stored exactly as passed, so handlers can compare the old state with
			// the new one.
			NewState = newState;
			PrevState = prevState;
		}
	}

	/// <summary>
	/// Represents the method that will handle the <c>DataArrival</c> event of an
	/// <seealso cref="NetSocket"/> object.
	/// </summary>
	public class NetSockDataArrivalEventArgs
	{
		/// <summary>
		/// Event argument indicating the content of the data received.
		/// </summary>
		public byte[] Data;
		/// <summary>
		/// Event argument indicating the size of incoming data.
		/// </summary>
		public int size; // The size of incoming data
		public NetSockDataArrivalEventArgs(byte[] data,int size)
		{
			// size is stored apart from Data, and nothing checks that it fits within Data.Length.
			Data = data;
			this.size = size;
		}
	}

	/// <summary>
	/// Represents the method that will handle the <c>ErrorReceived</c> event of an
	/// <see cref="NetSocket"/> object.
	/// </summary>
	public class NetSockErrorReceivedEventArgs
	{
		/// <summary>
		/// Event argument indicating the name of the function where the error occurred.
		/// </summary>
		public String Function;
		/// <summary>
		/// Event argument indicating <see cref="Exception"/> object caused by the error.
		/// </summary>
		public Exception Exception;
		public NetSockErrorReceivedEventArgs(String function, Exception ex)
		{
			// Both values are stored as passed; either may be null.
			Function = function;
			Exception = ex;
		}
	}

	/// <summary>
	/// Represents the method that will handle the <c>ConnectionRequest</c> event of an
	/// <seealso cref="NetSocket"/> object.
	/// </summary>
	public class NetSockConnectionRequestEventArgs
	{
		/// <summary>
		/// Event argument indicating the connection requesting client socket
		/// </summary>
		public Socket Client;
		public NetSockConnectionRequestEventArgs(Socket client)
		{
			// The socket reference is stored as given, with no check.
			Client = client;
		}
	}

}
