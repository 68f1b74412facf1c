/*
 * Singleton state machine that keeps one instance of each registered State, keyed by type name,
 * and one current state. Register creates the instance, replacing any earlier one with the same
 * name. Init disposes the current state and then initializes the target with its parameters. Event
 * forwards to the current state and runs a returned result when it names a different state.
 * Coroutines and delayed events depend on an attached MonoBehaviour and the engine's tick list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;

public class StateMachine
{
    private static StateMachine _instance;
    /// <summary>
    /// Keyed by Type.Name, so two state types with the same name in different namespaces share one
    /// slot.
    /// </summary>
    Dictionary<string, State> dict = new Dictionary<string, State>();
    Type currentState;
    MonoBehaviour currentMono;

    public StateMachine()
    {
    }

    public static StateMachine Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StateMachine();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Gets the name of the current state.
    /// </summary>
    /// <value>The name of the current state.</value>
    public string CurrentState
    {
        get
        {
            // Throws NullReferenceException if read before any successful Init.
            return this.currentState.Name;
        }
    }

    public bool IsCurrentState<T>()
    {
        if (currentState == null)
        {
            return false;
        }
        // Compares by name, matching how dict is keyed.
        return typeof(T).Name == this.currentState.Name;
    }

    public void Attach(MonoBehaviour mono)
    {
        if (mono != null)
        {
            this.currentMono = mono;
        }
    }

    public void Register<T>() where T : State, new()
    {
        Type type = typeof(T);
        T state = new T();
        // Re-registering replaces the stored instance with a new one; the old instance is not
        // disposed.
        if (dict.ContainsKey(type.Name))
        {
            dict[type.Name] = state;
        }
        else
        {
            dict.Add(type.Name, state);
        }
    }

    /// <summary>
    /// Init the specified state.
    /// </summary>
    /// <param name="eventParams">Event parameters.</param>
    public bool Init<T>(params object[] eventParams) where T : State
    {
        return Init(typeof(T), eventParams);
    }

    /// <summary>
    /// An unregistered type is logged and returns false with the current state untouched.
    /// Re-initializing the current state, as SdkState does from its error panels, disposes and
    /// re-inits the same instance.
    /// </summary>
    protected bool Init(Type state, params object[] eventParams)
    {
        JZLog.Log("Init:" + state.Name);


        if (!dict.ContainsKey(state.Name))
        {
            JZLog.LogError("Invalid state name:" + state.Name);
            return false;
        }

        if (this.currentState != null)
        {
            // The old state is disposed before currentState changes, so its OnDispose runs while
            // it is still current.
            dict[this.currentState.Name].Dispose();
        }

        this.currentState = state;

        dict[this.currentState.Name].Init(this, eventParams);

        return true;

    }

    /// <summary>
    /// 延迟触发事件
    /// </summary>
    /// <param name="delay"></param>
    /// <param name="eventName"></param>
    /// <param name="eventParams"></param>
    public void DelayEvent(float delay, string eventName, params object[] eventParams)
    {
        // The callback removes its own tick object after firing, so each delayed event runs once.
        DelayRun run = new DelayRun(delay, (run2) =>
        {
            Event(eventName, eventParams);
            PrireLin.ZALMERIOBaseEngine.RemoveTickObject(run2);
        });
        
        PrireLin.ZALMERIOBaseEngine.AddTickObject(run);
    }

    /// <summary>
    /// Event the specified eventName and eventParams.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="eventParams">Event parameters.</param>
    public bool Event(string eventName, params object[] eventParams)
    {
        // Needs a current state; called before any Init, the log line throws on currentState.Name.
        JZLog.Log("Event:" + eventName + ",currentState:" + currentState.Name);

        IEventResult result = dict[this.currentState.Name].HandleEvent(eventName, eventParams);

        // A null result, or one naming the current state, counts as handled. Any other result
        // runs, initializing its target, and its success is returned.
        if (result == null || result.GetName() == this.currentState.Name)
        {
            return true;
        }

        return result.Run();
    }

    /// <summary>
    /// Without an attached MonoBehaviour the coroutine is silently ignored.
    /// </summary>
    internal void StartCoroutine(IEnumerator e)
    {
        if (currentMono != null)
        {
            currentMono.StartCoroutine(e);
        }
    }
}
