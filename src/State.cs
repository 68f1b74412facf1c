/*
 * Base class for the states the StateMachine runs, plus an event result that switches state. Init
 * stores the owning machine and then calls OnInit; HandleEvent and Dispose forward to the abstract
 * hooks. The protected helpers route through the stored machine. An OnEvent that returns
 * EventResult<T> asks the machine to start T with the parameters captured in the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;


public abstract class State
{
    StateMachine stateMachine;
    protected abstract void OnInit(params object[] eventParams);
    protected abstract IEventResult OnEvent(string eventName, params object[] eventParams);
    protected abstract void OnDispose();
    protected State()
    {
    }

    protected StateMachine StateMachine
    {
        get { return stateMachine; }
    }

    /// <summary>
    /// The machine is stored before OnInit so that OnInit can already call TriggerEvent or
    /// ChangeState.
    /// </summary>
    public void Init(StateMachine stateMachine, params object[] eventParams)
    {
        this.stateMachine = stateMachine;
        this.OnInit(eventParams);
    }
    public IEventResult HandleEvent(string eventName, params object[] eventParams)
    {
        return this.OnEvent(eventName, eventParams);
    }

    public void Dispose()
    {
        this.OnDispose();
    }

    /// <summary>
    /// Returns false when T is not registered, in which case the current state stays active.
    /// </summary>
    protected bool ChangeState<T>(params object[] eventParams) where T : State
    {
        return stateMachine.Init<T>(eventParams);
    }

    protected void TriggerEvent(string eventName, params object[] eventParams)
    {
        StateMachine.Event(eventName, eventParams);
    }

    protected void DelayTriggerEvent(float delay, string eventName, params object[] eventParams)
    {
        StateMachine.DelayEvent(delay, eventName, eventParams);
    }

    protected void StartCoroutine(IEnumerator e)
    {
        StateMachine.StartCoroutine(e);
    }
}

public class EventResult<T> : IEventResult where T : State
{
    object[] values;
    private EventResult(params object[] eventParams)
    {
        this.values = eventParams;
    }


    string IEventResult.GetName()
    {
        return typeof(T).Name;
    }

    Type IEventResult.GetType()
    {
        return typeof(T);
    }

    /// <summary>
    /// Runs against the singleton StateMachine.Instance, not the machine that produced the event.
    /// </summary>
    bool IEventResult.Run()
    {
        return StateMachine.Instance.Init<T>(values);
    }

    /// <summary>
    /// The constructor is private, so Create is the only way to build a result.
    /// </summary>
    public static IEventResult Create(params object[] eventParams)
    {
        return new EventResult<T>(eventParams);
    }
}
