/*
 * Holds one received code and its arguments until ProtocolManager.Update dispatches them.
 */
using PrireLin.Managers;

namespace PrireLin.Net.Protocol
{
	public class CommandNotify
	{
		public int code;

		public object[] parameters;

	}
}
