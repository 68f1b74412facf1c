/*
 * Keeps one shared instance that, after Init subscribes it to log responses, stores each
 * response's is_log flag.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class ErrorLogManager
{
	byte IsEnableLog;
	
	private static ErrorLogManager _instance = new ErrorLogManager();
	public static ErrorLogManager instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// The static initializer runs this while _instance is still null, so any later construction
	/// throws.
	/// </summary>
	public ErrorLogManager()
	{
		if(_instance != null)
		{
			throw new UnityException("Error: Please use instance to get ErrorLogManager.");
		}
	}
	
	public void Init()
	{
		ProtocolManager.instance.AddProtocolListent(CommandCode.LOG_RESP, OnLogErrorResp);
	}
	
	private void OnLogErrorResp(params object[] args)
	{
		// The response payload is read from args[1].
		IsEnableLog = (args[1] as LogResp).is_log;
	}
	
	public void SendErrorLog(string msg)
	{
	}
	
}
