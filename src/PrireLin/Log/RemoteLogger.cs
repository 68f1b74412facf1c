/*
 * While the component exists, relays "REMOTE_LOG" events from the event manager to
 * JZLog.SendRemoteLog. The first event argument is the message, and a non-string argument becomes
 * null.
 */
using UnityEngine;
using PrireLin.Managers;

namespace PrireLin.Log
{
    class RemoteLogger: MonoBehaviour
    {
        void Awake()
        {
            EventManager.instance.AddEventListener(EventManager.instance, "REMOTE_LOG", _doRemoteLog, false, false);
        }

        void OnDestroy()
        {
            EventManager.instance.RemoveEventListener(EventManager.instance, "REMOTE_LOG", _doRemoteLog);
        }

        private void _doRemoteLog(params object[] args)
        {
            string msg = args[0] as string;
            JZLog.SendRemoteLog(msg);
        }
    }
}
