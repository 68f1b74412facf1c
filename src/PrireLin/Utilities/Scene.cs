/*
 * Abstract base for a per-scene MonoBehaviour that makes itself the static instance on Awake, lets
 * the subclass set up through _InitLayer, then raises OnSceneLoaded; OnSceneDestroy is raised from
 * OnDestroy.
 */
using UnityEngine;

namespace PrireLin.Utilities
{
    /// <summary>
    /// 场景基类
    /// </summary>
    public abstract class Scene:MonoBehaviour
    {
        /// <summary>
        /// Static, so handlers are shared by every scene and stay subscribed across scene loads
        /// until removed.
        /// </summary>
        public static System.Action OnSceneLoaded;
        public static System.Action OnSceneDestroy;

        protected abstract void _InitLayer();
      
        #region 单例
        private static Scene _instance;
        public static Scene instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion
       
        private void Awake()
        {
            // A newer scene object replaces the old one; Destroy here removes only the previous
            // component, not its GameObject.
            if (_instance != null)
                Destroy(_instance);
            _instance = this;
            _InitLayer();
            if (OnSceneLoaded != null)
            {
                OnSceneLoaded(); 
            } 
        }

        private void OnDestroy()
        {
            if (OnSceneDestroy != null)
            {
                OnSceneDestroy();
            }
        }
    }
}
