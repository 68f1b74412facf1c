// Stand-in for the NGUI plugin: EventDelegate, a callback kept in the lists NGUI fires
// (UIButton.onClick, UIToggle.onChange, UIInput.onSubmit, tween onFinished...).
using System.Collections.Generic;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot;
    private Callback mCallback;
    // As set in the inspector (a prefab's button): a method of a script, found by name; copied
    // with the prefab like the rest of its serialized fields.
    [UnityEngine.SerializeField] private UnityEngine.MonoBehaviour mTarget;
    [UnityEngine.SerializeField] private string mMethodName;

    private EventDelegate() { }

    public EventDelegate(Callback call) { mCallback = call; }

    public EventDelegate(UnityEngine.MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public bool isValid { get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

    public bool Execute()
    {
        if (mCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            // An inspector method with parameters gets NGUI's default parameter values (none set here).
            var method = mTarget.GetType().GetMethod(mMethodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length > 0)
            {
                method.Invoke(mTarget, System.Array.ConvertAll(method.GetParameters(), p => p.ParameterType.IsValueType ? System.Activator.CreateInstance(p.ParameterType) : null));
                return true;
            }
            mCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, mMethodName);
        }
        if (mCallback == null) return false;
        // A callback whose Unity object was destroyed is skipped, as NGUI's target check does.
        UnityEngine.Object target = mCallback.Target as UnityEngine.Object;
        if (!ReferenceEquals(target, null) && target == null) return false;
        mCallback();
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return !isValid;
        Callback call = obj as Callback;
        if (call != null) return call.Equals(mCallback);
        EventDelegate del = obj as EventDelegate;
        // Two delegates built from the same target and method name, and not yet run, count as
        // different here unless they are the same object; NGUI compares their target and method
        // name.
        if (del != null) return ReferenceEquals(del, this) || (mCallback != null && mCallback.Equals(del.mCallback));
        return false;
    }

    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }

    /// <summary>Runs every delegate of the list in order; one-shot ones are removed after they ran.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                // An exception from a callback leaves this loop. NGUI's player builds catch and
                // log it, then go on with the rest of the list.
                del.Execute();
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot) { list.RemoveAt(i); continue; }
            }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
            if (list[i] != null && list[i].isValid) return true;
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    /// <summary>Adds the callback unless the list already holds it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate d = list[i];
            if (d != null && d.Equals(callback)) return d;
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate d = list[i];
            if (d != null && d.Equals(ev)) return;
        }
        // The copy keeps only the callback, not the target and method name. NGUI copies those and
        // their parameters too, so here an inspector delegate that has not yet run is added as an
        // invalid one.
        EventDelegate copy = new EventDelegate(ev.mCallback);
        copy.oneShot = oneShot;
        list.Add(copy);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate d = list[i];
            if (d != null && d.Equals(callback)) { list.RemoveAt(i); return true; }
        }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate d = list[i];
            if (d != null && d.Equals(ev)) { list.RemoveAt(i); return true; }
        }
        return false;
    }
}
