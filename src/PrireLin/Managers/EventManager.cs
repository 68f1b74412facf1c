using System.Collections.Generic;

namespace PrireLin.Managers
{
    /// <summary>
    /// Game-wide events keyed by a context object (usually the manager that raises them, or a
    /// player id, compared by value) and an event name. Dispatch is synchronous and runs the
    /// listeners in the order they were added; a listener added during a dispatch first runs on
    /// the next one, a removed one stops at once.
    /// Not a ManagerTemplate, so Manager.SystemClear keeps this instance and only Reset clears it.
    /// </summary>
    public class EventManager
    {
        private static EventManager _instance;

        public static EventManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EventManager();
                }
                return _instance;
            }
        }

        private Dictionary<object, Dictionary<string, List<EventReference>>> _listeners;

        /// <summary>
        /// Prepares the listener table; listeners already added stay (Engine.Init runs twice).
        /// </summary>
        public void Init()
        {
            if (_listeners == null)
            {
                _listeners = new Dictionary<object, Dictionary<string, List<EventReference>>>();
            }
        }

        /// <summary>
        /// Drops every listener of every context.
        /// </summary>
        public void Reset()
        {
            _listeners = null;
            Init();
        }

        public void AddEventListener(object context, string name, EventListener listener, bool useWeakReference = false, bool isOnce = false)
        {
            if (context == null || name == null || listener == null)
            {
                return;
            }
            Init();
            Dictionary<string, List<EventReference>> byName;
            if (!_listeners.TryGetValue(context, out byName))
            {
                byName = new Dictionary<string, List<EventReference>>();
                _listeners.Add(context, byName);
            }
            List<EventReference> list;
            if (!byName.TryGetValue(name, out list))
            {
                list = new List<EventReference>();
                byName.Add(name, list);
            }
            // The same handler is kept once per context and name.
            for (int i = 0; i < list.Count; i++)
            {
                if (object.Equals(list[i].listener, listener))
                {
                    return;
                }
            }
            list.Add(new EventReference(listener, useWeakReference, isOnce));
        }

        public void RemoveEventListener(object context, string name, EventListener listener)
        {
            List<EventReference> list = _GetList(context, name);
            if (list == null || listener == null)
            {
                return;
            }
            list.RemoveAll(r => object.Equals(r.listener, listener));
            if (list.Count == 0)
            {
                _listeners[context].Remove(name);
                if (_listeners[context].Count == 0)
                {
                    _listeners.Remove(context);
                }
            }
        }

        public void DispatchEvent(object context, string name, params object[] args)
        {
            _Dispatch(new Event(context, name, args ?? new object[0]));
        }

        public static void AddListener(object context, string name, EventListener listener, bool useWeakReference = false, bool isOnce = false)
        {
            instance.AddEventListener(context, name, listener, useWeakReference, isOnce);
        }

        public static void RemoveListener(object context, string name, EventListener listener)
        {
            instance.RemoveEventListener(context, name, listener);
        }

        public static void Dispatch(object context, string name, params object[] args)
        {
            instance.DispatchEvent(context, name, args);
        }

        private List<EventReference> _GetList(object context, string name)
        {
            if (_listeners == null || context == null || name == null)
            {
                return null;
            }
            Dictionary<string, List<EventReference>> byName;
            List<EventReference> list;
            if (_listeners.TryGetValue(context, out byName) && byName.TryGetValue(name, out list))
            {
                return list;
            }
            return null;
        }

        private void _Dispatch(Event e)
        {
            List<EventReference> list = _GetList(e.context, e.name);
            if (list == null)
            {
                return;
            }
            EventReference[] snapshot = list.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                EventReference reference = snapshot[i];
                // A listener removed by an earlier one in this dispatch is skipped.
                if (!list.Contains(reference))
                {
                    continue;
                }
                if (!reference.CheckEnabled())
                {
                    // Collected weak listeners, destroyed targets and spent once-listeners go.
                    list.Remove(reference);
                    continue;
                }
                EventListener listener = reference.listener as EventListener;
                reference.AddTriggerTimes();
                if (!reference.CheckEnabled())
                {
                    list.Remove(reference);
                }
                listener(e.data);
            }
        }
    }
}
