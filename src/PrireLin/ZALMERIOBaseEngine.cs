/*
 * Drives per-frame updates for registered tick objects, held in two lists: general objects and
 * skill effects. The static Add and Remove methods change the lists through _instance and then
 * call CheckCount. CheckCount disables the component when both lists are empty and enables it when
 * either has entries, which switches Unity's Update calls off and on. Awake claims the singleton,
 * destroys any later copy, sets the cache and data paths, passes the device id and name to
 * SDKManager, keeps the object across scene loads and starts a periodic resource cleanup. Each
 * Update pumps ProtocolManager, ticks both lists, reports any exception and then checks the quit
 * keys.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Interfaces;
using PrireLin.Managers;
using System.Collections.Generic;

namespace PrireLin
{
    public class ZALMERIOBaseEngine : MonoBehaviour
    {
        public static bool IS_DEBUG;
        /// <summary>
        /// 当前日志TAG
        /// </summary>
        public string CurLogTag = string.Empty;

        /// <summary>
        /// Set in Awake to the persistent data path plus a trailing slash, so callers can append
        /// file names directly.
        /// </summary>
        public static string CACHE_ASSETS_PATH;

        /// <summary>
        /// Set in Awake to a jar:file URL that points into the assets folder inside the archive at
        /// Application.dataPath.
        /// </summary>
        public static string DATA_PATH;

		public static string HOST = "http://192.168.1.22/uproject/";
	    public static string RES_CFG_NAME = "version.txt";
		public static string RES_VERSION_NAME = "config.xml";
		public static string RES_PATH = string.Empty;
		public static string ORIGNAL_RES_CFG_NAME = "orignal_version";

        /// <summary>
        /// Tick Obj List
        /// </summary>
        private List<ITickObject> _tickObjects = new List<ITickObject>();

        /// <summary>
        /// Ticked after _tickObjects each frame. Unlike that list it accepts duplicates, so an
        /// object added twice is updated twice per frame and needs two removals.
        /// </summary>
        private List<ITickObject> _skillEffectTick = new List<ITickObject>();

        /// <summary>
        /// Get singleton instance
        /// </summary>
        public static ZALMERIOBaseEngine instance { get { return _instance; } }

        private static ZALMERIOBaseEngine _instance;

        /// <summary>
        /// Set once on application quit and never cleared here.
        /// </summary>
        public static bool isQuitting = false;

        /// <summary>
        /// Public mirrors of the two list sizes, refreshed only by CheckCount, so they can be read
        /// or shown in the inspector.
        /// </summary>
        public int mTickObjectsCount = 0;
        public int mSkillEffectCount = 0;

        /// <summary>
        /// Resyncs the count mirrors and toggles enabled. With both lists empty Unity stops calling
        /// Update, which also halts ProtocolManager.Update and the quit-key check until something
        /// is registered again. It returns quietly when no instance exists.
        /// </summary>
        private static void CheckCount()
        {
            if (_instance == null)
            {
                return;
            }
            _instance.mSkillEffectCount = _instance._skillEffectTick.Count;
            _instance.mTickObjectsCount = _instance._tickObjects.Count;
            if (_instance.mSkillEffectCount == 0 && _instance.mTickObjectsCount == 0)
            {
                _instance.enabled = false;
            }
            else
            {
                _instance.enabled = true;
            }
        }


        /// <summary>
        /// Appends without a duplicate check, and a null argument is logged and ignored. _instance
        /// is dereferenced directly, so Awake must have run first.
        /// </summary>
        public static void AddSkillEffectTick(ITickObject tickObject)
        {
            if (tickObject == null)
            {
                PrireLin.Log.Logger.Debug(string.Empty, "Warning: Don't add the null skill effect object to tick object list");
                return;
            }

            _instance._skillEffectTick.Add(tickObject);

            CheckCount();
        }

        public static void RemoveSkillEffectTick(ITickObject tickObject)
        {

            if (tickObject == null)
            {
                PrireLin.Log.Logger.Debug(string.Empty, "Warning: Can not remove the null object from the skill effect tick object list");
                return;
            }

            // List.Remove drops only the first matching entry. A missing entry is logged, but
            // CheckCount still runs.
            bool removed = _instance._skillEffectTick.Remove(tickObject);

            if (!removed)
            {
                PrireLin.Log.Logger.Debug(string.Empty, "Warning: Remove tick object error. May be the skill effect tick object is not in list.");
            }

            CheckCount();
        }

        public static void AddTickObject(ITickObject tickObject)
        {
            if (tickObject == null)
            {
                PrireLin.Log.Logger.Debug(string.Empty, "Warning: Don't add the null object to tick object list");
                return;
            }

            // The reference-equality check keeps each object in this list at most once, so it is
            // ticked once per frame.
            if (_instance._tickObjects.Exists(delegate(ITickObject t) { return t == tickObject; }))
            {
                PrireLin.Log.Logger.Debug(string.Empty, "Warning: Don't add the same tick object twice.");
                return;
            }

            _instance._tickObjects.Add(tickObject);
            CheckCount();

        }

        public static void RemoveTickObject(ITickObject tickObject)
        {
            if (tickObject == null)
            {
                PrireLin.Log.Logger.Debug(string.Empty, "Warning: Can not remove the null object from the tick object list");
                return;
            }

            bool removed = _instance._tickObjects.Remove(tickObject);

            if (!removed)
            {
                PrireLin.Log.Logger.Debug(string.Empty, "Warning: Remove tick object error. May be the tick object is not in list.");
            }
            CheckCount();
        }

        /// <summary>
        /// 游戏唤醒事件
        /// </summary>
        protected void Awake()
        {
            // Keeps the screen from dimming; Update repeats this every frame.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Any later copy destroys its own GameObject and returns before it touches static
            // state, so the first instance stays the one in use.
            if (_instance != null)
            {
                Destroy(this.gameObject);
                return;
            }

            _instance = this;

            CACHE_ASSETS_PATH = Application.persistentDataPath + "/";
            DATA_PATH = "jar:file://" + Application.dataPath + "!/assets/";
            //设置deviceId
            SDKManager.instance.SetDeviceId(SystemInfo.deviceUniqueIdentifier);
            //设置deviceName
            SDKManager.instance.SetDeviceName(SystemInfo.deviceName);

            // Keeps the engine, its tick lists and the cleanup coroutine alive across scene loads.
            DontDestroyOnLoad(this);
            regisetResManage();
        }
        /// <summary>
        /// 游戏核心描述
        /// </summary>
        protected void Update()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            try
            {
                ProtocolManager.instance.Update();
                // Tick order is protocol handling, then general objects, then skill effects. Count
                // is re-read on each pass, so an object added during a tick is updated in the same
                // frame.
                for (int i = 0; i < _tickObjects.Count; ++i)
                {
                    _tickObjects[i].Update();
                }
                for (int i = 0; i < _skillEffectTick.Count; ++i)
                {
                    _skillEffectTick[i].Update();
                }
            }
            catch (System.Exception ex)
            {
                // One exception ends the rest of this frame's ticks in both lists. It is logged
                // locally and sent as a REMOTE_LOG event, and the next frame starts again from the
                // beginning.
                JZLog.Log("tick obj run error " + ex.StackTrace + "," + ex.Message);
                EventManager.instance.DispatchEvent(EventManager.instance, "REMOTE_LOG", new object[] { "tick obje run error " + ex.Message + "=======" + ex.StackTrace });
            }
            finally
            {
                // In finally, so the quit keys are checked even on a frame whose ticks threw. When
                // the quit flag is set, a QuitGame close panel is requested; otherwise the SDK
                // exit is called directly.
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
                {
                    if (ConfigManager.instance.GetQuitFlag())
                        EventManager.instance.DispatchEvent(SocketManager.instance, "DISCONNECT_SHOW_PANEL", new object[] { ClosePanel.CloseType.QuitGame });
                    else
                        SDKManager.instance.Exit();
                }
            }
        }

        void OnApplicationQuit()
        {
            isQuitting = true;
            // Clearing _instance makes CheckCount return early during shutdown.
            _instance = null;
        }

        void OnEnable()
        {
        }

        private void regisetResManage()
        {
            StartCoroutine(resManage());
        }
        /// <summary>
        /// Loops for the engine's lifetime. It waits five seconds, then to the end of that frame,
        /// then asks AniResManager to dispose resources, so disposal comes after the frame has
        /// rendered.
        /// </summary>
        private IEnumerator resManage()
        {
            while (true)
            {
                yield return new WaitForSeconds(5);
                yield return new WaitForEndOfFrame();
                ManagerTemplate<AniResManager>.instance.disposeRes();
            }
        }
    }
}
