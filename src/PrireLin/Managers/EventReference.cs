/*
 * Holds one event listener and decides whether it may still be called. A single-target instance
 * delegate can be held weakly: only its target is referenced weakly, and the delegate is rebuilt
 * from the stored method on every read, so a collected target yields null. A once-only listener is
 * disabled after AddTriggerTimes has been called once.
 */
using System;
using UnityEngine;

namespace PrireLin.Managers
{
    class EventReference
    {
		private WeakReference _weakReference;

		private System.Reflection.MethodInfo _method;

		private Type _delegateType;

		private Delegate _listener;

        private bool _needCheckNull;
        private int _triggerTimes;
        private bool _isOnce;

        public EventReference(Delegate listener, bool useWeakReference, bool isOnce)
		{
            // Weak holding needs a target object and exactly one method, since only one target and
            // one MethodInfo are kept; static or multicast delegates are held strongly.
            if (useWeakReference && listener.Target != null && listener.GetInvocationList().Length == 1)
			{
				_weakReference = new WeakReference( listener.Target );
				_method = listener.Method;
				_delegateType = listener.GetType();
			}
			else
			{
				_listener = listener;
			}
            _isOnce = isOnce;

            if (listener.Target != null)
            {
                _needCheckNull = true;
            }
        }

        public Delegate listener
		{
			get
			{
				if (_listener != null)
				{
					return _listener;
				}
				else if (_weakReference != null)
				{
                    object target = _weakReference.Target;
                    return target != null ? Delegate.CreateDelegate(_delegateType, target, _method) : null;
				}
				else
				{
					return null;
				}
			}
		}

        public bool needCheckNull
        {
            get
            {
                return _needCheckNull;
            }
        }

        public bool CheckEnabled()
        {
            if (listener == null)
            {
                return false;
            }
            if (needCheckNull)
            {
                // Besides a missing target, a target whose ToString() returns "null" also counts
                // as gone.
                if (listener.Target == null || "null".Equals(listener.Target.ToString()))
                {
                    return false;
                }
            }
            if (_isOnce && _triggerTimes >0)
            {
                return false;
            }
            return true;
        }
        public void AddTriggerTimes()
        {
            _triggerTimes++;
        }
    }
}
