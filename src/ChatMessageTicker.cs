/// <summary>
/// 聊天信息更新ticker
/// 从聊天管理器对象中删除聊天消息
/// </summary>
using PrireLin.Interfaces;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 聊天信息ticker
/// </summary>
public class ChatMessageTicker : ITickObject
{
    /// <summary>
    /// 上次动作时间
    /// </summary>
    private long _lastActionTime = 0;
    /// <summary>
    /// Looked up from the facade on first use, then cached.
    /// </summary>
    ChatProxy _chatProxy = null;
    /// <summary>
    /// Smallest gap, in server-time units, between two flushes.
    /// </summary>
    private long _duration = 200;



    public ChatMessageTicker()
    {

    }

    private ChatProxy chatProxy
    {
        get
        {
            if (_chatProxy == null)
            {
                _chatProxy = Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
            }

            return _chatProxy;
        }
    }

    /// <summary>
    /// 心跳方法
    /// </summary>
    public void Update()
    {
        long now = ManagerTemplate<TimeManager>.instance.CurServerTime();

        // Abs means a backward clock jump of 200 or more also flushes. From a last action at 1000,
        // a time of 1150 waits and 1200 flushes.
        if (Mathf.Abs(now - _lastActionTime) >= _duration)
        {
            _lastActionTime = now;

            chatProxy.FlushChatMessage();
        }
    }
}
