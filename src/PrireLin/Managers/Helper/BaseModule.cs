using PureMVC.Patterns;

namespace PrireLin.Managers.Helper
{
    /// <summary>
    /// A feature module: _Start registers its proxy, mediator and command with the facade and
    /// _Dispose removes them. A module with a scene name is a scene module that ModuleManager.GotoModule
    /// brings up in that Unity scene; one without (null or empty) is an additional module that
    /// ModuleManager.InitAdditionalModule starts alongside whatever scene is loaded.
    /// </summary>
    public abstract class BaseModule
    {
        public static Facade facade
        {
            get { return Facade.Instance; }
        }

        /// <summary>
        /// The data handed to ModuleManager.GotoModule; null for additional modules.
        /// </summary>
        protected object _data;

        private readonly string _sceneName;

        protected BaseModule() : this(null)
        {
        }

        protected BaseModule(string sceneName)
        {
            _sceneName = sceneName;
        }

        public string sceneName
        {
            get { return _sceneName; }
        }

        internal void Start(object data)
        {
            _data = data;
            _Start();
        }

        internal void Dispose()
        {
            _Dispose();
        }

        protected virtual void _Start()
        {
        }

        protected virtual void _Dispose()
        {
        }
    }
}
