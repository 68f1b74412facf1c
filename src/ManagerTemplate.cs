/// <summary>
/// Base of the game's managers. <see cref="instance"/> creates the manager on first use without
/// initialising it (ZALMERIOBaseEngine.Awake reaches SDKManager before its Init). Init runs
/// OnInit once and registers the manager with Manager, so Manager.SystemClear can dispose it;
/// Dispose runs OnDispose and keeps the instance while the views of the scene being left read it;
/// when that scene goes (Scene.OnSceneDestroy) the instance is dropped, so the next access makes a
/// fresh manager and each login (DataManager's manager list after a relogin) starts a new lifetime.
/// </summary>
public class ManagerTemplate<T> : ManagerDispose where T : class, new()
{
    private static T _instance;

    private bool _inited;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }

    /// <summary>
    /// A second Init of the same instance does nothing (Engine.Init runs twice).
    /// </summary>
    public void Init()
    {
        if (_inited)
        {
            return;
        }
        _inited = true;
        Manager.AddInstance(this);
        OnInit();
    }

    public override void Dispose()
    {
        if (_inited)
        {
            _inited = false;
            OnDispose();
            PrireLin.Utilities.Scene.OnSceneDestroy += Drop;
        }
    }

    private void Drop()
    {
        PrireLin.Utilities.Scene.OnSceneDestroy -= Drop;
        if (_instance == this && !_inited)
        {
            _instance = null;
        }
    }

    public override string GetName()
    {
        return typeof(T).Name;
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnDispose()
    {
    }
}
