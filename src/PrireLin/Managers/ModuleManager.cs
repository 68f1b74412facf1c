using System;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers.Helper;
using UnityEngine;

namespace PrireLin.Managers
{
    /// <summary>
    /// Runs the game's modules. One scene module is current at a time: GotoModule disposes it,
    /// loads the next module's Unity scene when that differs from the loaded one, and starts the
    /// next module once the scene's Scene component has woken (Scene.OnSceneLoaded). Additional
    /// modules (no scene of their own) are started by InitAdditionalModule and live until
    /// RemoveAllAdditionalModule. Lives on its own DontDestroyOnLoad object so its scene-load
    /// coroutine survives the load.
    /// </summary>
    public class ModuleManager : MonoBehaviour
    {
        private static ModuleManager _instance;

        public static ModuleManager instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("ModuleManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<ModuleManager>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// When false, a GotoModule to the type of the current module is ignored; when true, the
        /// current module is disposed and started again.
        /// </summary>
        public bool canGotoSameModule = false;

        private static List<Type> _additionalTypes;

        private BaseModule _current;
        private readonly List<BaseModule> _additional = new List<BaseModule>();

        // The module waiting for its scene, and what it starts with.
        private BaseModule _loading;
        private object _loadingData;
        private Action _loadingDone;

        // GotoModule calls made while a scene loads run after it, in order.
        private readonly Queue<Action> _waiting = new Queue<Action>();

        private void Awake()
        {
            PrireLin.Utilities.Scene.OnSceneLoaded += _OnSceneLoaded;
        }

        private void OnDestroy()
        {
            PrireLin.Utilities.Scene.OnSceneLoaded -= _OnSceneLoaded;
        }

        public void GotoModule(Type type, object data = null, Action onDone = null, Action<AsyncOperation> onProgress = null)
        {
            if (type == null)
            {
                Debug.LogError("ModuleManager.GotoModule: no module type");
                return;
            }
            if (_loading != null)
            {
                _waiting.Enqueue(() => GotoModule(type, data, onDone, onProgress));
                return;
            }
            if (_current != null && _current.GetType() == type && !canGotoSameModule)
            {
                return;
            }

            BaseModule module = (BaseModule)Activator.CreateInstance(type);
            if (_current != null)
            {
                BaseModule old = _current;
                _current = null;
                old.Dispose();
            }

            string scene = module.sceneName;
            if (string.IsNullOrEmpty(scene) || scene == Application.loadedLevelName)
            {
                _StartModule(module, data, onDone);
                return;
            }

            _loading = module;
            _loadingData = data;
            _loadingDone = onDone;
            StartCoroutine(_LoadScene(scene, onProgress));
        }

        /// <summary>
        /// Starts, once each, every additional module of the game (found by reflection: the
        /// BaseModule subclasses whose scene name is null or empty), then calls onDone.
        /// </summary>
        public void InitAdditionalModule(Action onDone = null)
        {
            foreach (Type type in _GetAdditionalTypes())
            {
                if (_additional.Exists(m => m.GetType() == type))
                {
                    continue;
                }
                BaseModule module = (BaseModule)Activator.CreateInstance(type);
                _additional.Add(module);
                try
                {
                    module.Start(null);
                }
                catch (Exception e)
                {
                    Debug.LogError("ModuleManager: start of " + type.Name + " failed: " + e);
                }
            }
            if (onDone != null)
            {
                onDone();
            }
        }

        public void RemoveAllAdditionalModule()
        {
            BaseModule[] modules = _additional.ToArray();
            _additional.Clear();
            for (int i = 0; i < modules.Length; i++)
            {
                try
                {
                    modules[i].Dispose();
                }
                catch (Exception e)
                {
                    Debug.LogError("ModuleManager: dispose of " + modules[i].GetType().Name + " failed: " + e);
                }
            }
        }

        private static List<Type> _GetAdditionalTypes()
        {
            if (_additionalTypes == null)
            {
                List<Type> types = new List<Type>();
                foreach (Type type in typeof(BaseModule).Assembly.GetTypes())
                {
                    if (!type.IsSubclassOf(typeof(BaseModule)) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
                    {
                        continue;
                    }
                    BaseModule probe = (BaseModule)Activator.CreateInstance(type);
                    if (string.IsNullOrEmpty(probe.sceneName))
                    {
                        types.Add(type);
                    }
                }
                types.Sort((a, b) => string.CompareOrdinal(a.FullName, b.FullName));
                _additionalTypes = types;
            }
            return _additionalTypes;
        }

        private IEnumerator _LoadScene(string scene, Action<AsyncOperation> onProgress)
        {
            AsyncOperation op = Application.LoadLevelAsync(scene);
            while (op != null && !op.isDone)
            {
                if (onProgress != null)
                {
                    onProgress(op);
                }
                yield return null;
            }
            if (onProgress != null && op != null)
            {
                onProgress(op);
            }
            // The scene's Scene component normally started the module in its Awake; a scene
            // without one gets it here, a frame after the load.
            yield return null;
            if (_loading != null)
            {
                _FinishLoad();
            }
        }

        private void _OnSceneLoaded()
        {
            if (_loading != null)
            {
                _FinishLoad();
            }
        }

        private void _FinishLoad()
        {
            BaseModule module = _loading;
            object data = _loadingData;
            Action onDone = _loadingDone;
            _loading = null;
            _loadingData = null;
            _loadingDone = null;
            _StartModule(module, data, onDone);
            while (_loading == null && _waiting.Count > 0)
            {
                _waiting.Dequeue()();
            }
        }

        private void _StartModule(BaseModule module, object data, Action onDone)
        {
            _current = module;
            module.Start(data);
            if (onDone != null)
            {
                onDone();
            }
        }
    }
}
