/*
 * Static logging front end for the Unity console, plus a path that sends client logs to the
 * server. Log and LogWarning print only while ZALMERIOBaseEngine.IS_DEBUG is set; LogError always
 * prints. When the engine has a current log tag, only calls passing that same tag print, and the
 * tag is prefixed to the message. PushLog sends through the protocol manager once InitPushLog has
 * registered a protocol code.
 */
using UnityEngine;
using System;
using PrireLin;
using System.Collections.Generic;
using PrireLin.Managers;
using PrireLin.Net.Protocol;

/// <summary>
/// Command for the push-log protocol code, registered with no result type.
/// </summary>
public class PushLogCmd : Command{
	public PushLogCmd(int code, string desc = "push client-log to server"){
		_code = code;
		_resultType = null;
		_desc = desc;
	}
}

public class PushLogUp{
    public string log;
}

public class JZLog
{
    /// <summary>
    /// SendRemoteLog does nothing while this is null.
    /// </summary>
    public static Action<string> RemoteLogAction;

    /// <summary>
    /// Zero means push logging is off; InitPushLog sets the protocol code.
    /// </summary>
    private static int _logPtCode = 0; 
    /// <summary>
    /// Holds the last CACHELOGCOUNT distinct messages sent, so repeats can be skipped.
    /// </summary>
    private static List<string> _pushLogs = new List<string>();
    //设定缓存的log的数量
    public static int CACHELOGCOUNT = 5;

    //设定log的最大字符数
    public static int MAXCHARCOUNTEACHLOG = 250;

    public static void SendRemoteLog(string msg)
    {
        if (RemoteLogAction != null)
        {
            RemoteLogAction(msg);
        }
    }

    public static void Log(object message, string tag = "")
    {
        if (ZALMERIOBaseEngine.IS_DEBUG)
        {
            if (!string.IsNullOrEmpty(ZALMERIOBaseEngine.instance.CurLogTag))
            {
                if (tag != ZALMERIOBaseEngine.instance.CurLogTag)
                {
                    return;
                }
                message = tag + "   :" + message;
            }
            Debug.Log(message);
        }
    }

    public static void LogWarning(object message, string tag = "")
    {
        if (ZALMERIOBaseEngine.IS_DEBUG)
        {
            if (!string.IsNullOrEmpty(ZALMERIOBaseEngine.instance.CurLogTag))
            {
                if (tag != ZALMERIOBaseEngine.instance.CurLogTag)
                {
                    return;
                }
                message = tag + "   :" + message;
            }
            Debug.LogWarning(message);
        }
    }

    public static void LogError(object message, string tag = "")
    {
        if (!string.IsNullOrEmpty(ZALMERIOBaseEngine.instance.CurLogTag))
        {
            if (tag != ZALMERIOBaseEngine.instance.CurLogTag)
            {
                return;
            }
            message = tag + "   :" + message;
        }
        Debug.LogError(message);
    }

    public static void InitPushLog(int code){
        _logPtCode = code;
		ProtocolManager.instance.AddCommand(new PushLogCmd(code));
	}
	
	/// <summary>
	/// Truncates the message to MAXCHARCOUNTEACHLOG characters before the repeat check, so two
	/// messages that differ only after that point count as the same. With the defaults, a message
	/// equal to one of the last five sent is skipped, and adding a sixth drops the oldest. Example:
	/// an error logged every frame is sent once, and sent again only after five other distinct
	/// messages.
	/// </summary>
	public static void PushLog(object message){
		if(_logPtCode != 0){
            string str = message.ToString();
            if (str.Length > MAXCHARCOUNTEACHLOG)
            {
                str = str.Substring(0, MAXCHARCOUNTEACHLOG);
            }
            if(!_pushLogs.Contains(str))
            {
                _pushLogs.Add(str);
                if (_pushLogs.Count > CACHELOGCOUNT)
                {
                    _pushLogs.RemoveAt(0);
                }
                int code = _logPtCode;
                PushLogUp pushLogUp = new PushLogUp();
                pushLogUp.log = str;
                ProtocolManager.Send(code, pushLogUp);            
            }

		}
	}
}
