using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delayed and repeating calls, ticked every frame by this component on its own
/// DontDestroyOnLoad object. A MsgCallback runs once when its delay is over; a
/// MsgCallbackRepeat runs every time its delay is over until it returns Repeat.Exit or is
/// removed. A frame delay of N runs on the Nth frame after the add (at least the next frame).
/// </summary>
public class DelayCallManager : MonoBehaviour
{
    public delegate void MsgCallback(object msgArg);

    public delegate Repeat MsgCallbackRepeat(object msgArg);

    public enum Repeat
    {
        Continue,
        Exit,
    }

    private class Entry
    {
        public Delegate callback;
        public object msgArg;
        public int delay;
        public DelayCallUnitTimeType unit;
        public int framesLeft;
        public int armedFrame;
        public float dueTime;
    }

    private static DelayCallManager _instance;

    private readonly List<Entry> _entries = new List<Entry>();

    public static DelayCallManager Instance()
    {
        if (_instance == null)
        {
            GameObject go = new GameObject("DelayCallManager");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<DelayCallManager>();
        }
        return _instance;
    }

    /// <summary>
    /// delay counts frames when isFrame, otherwise seconds of game time, or of real time when
    /// ignoreTimeScale. With isUnique an entry of the same callback still waiting is replaced.
    /// </summary>
    public void AddDelay(MsgCallback callback, object msgArg = null, int delay = 1, bool isFrame = true, bool ignoreTimeScale = false, bool isUnique = true)
    {
        _Add(callback, msgArg, delay, _Unit(isFrame, ignoreTimeScale), isUnique);
    }

    public void AddDelay(MsgCallbackRepeat callback, object msgArg = null, int delay = 1, bool isFrame = true, bool ignoreTimeScale = false, bool isUnique = true)
    {
        _Add(callback, msgArg, delay, _Unit(isFrame, ignoreTimeScale), isUnique);
    }

    /// <summary>
    /// Frame delay; RemoveFormerMsg replaces an entry of the same callback still waiting, and
    /// immediatelyExec runs the callback at once instead of after the delay.
    /// </summary>
    public void AddDelay(MsgCallback callback, object msgArg, int frame, bool RemoveFormerMsg, bool immediatelyExec)
    {
        if (immediatelyExec && callback != null)
        {
            if (RemoveFormerMsg)
            {
                _Remove(callback);
            }
            callback(msgArg);
            return;
        }
        _Add(callback, msgArg, frame, DelayCallUnitTimeType.Frame, RemoveFormerMsg);
    }

    /// <summary>
    /// Runs the callback one unit (a frame, or a second of game or real time) later.
    /// </summary>
    public void AddDelay(MsgCallback callback, object msgArg, DelayCallUnitTimeType unitType)
    {
        _Add(callback, msgArg, 1, unitType, true);
    }

    public void RemoveDelay(MsgCallback callback)
    {
        _Remove(callback);
    }

    public void RemoveDelay(MsgCallbackRepeat callback)
    {
        _Remove(callback);
    }

    private static DelayCallUnitTimeType _Unit(bool isFrame, bool ignoreTimeScale)
    {
        if (isFrame)
        {
            return DelayCallUnitTimeType.Frame;
        }
        return ignoreTimeScale ? DelayCallUnitTimeType.RealTime : DelayCallUnitTimeType.GameTime;
    }

    private void _Add(Delegate callback, object msgArg, int delay, DelayCallUnitTimeType unit, bool isUnique)
    {
        if (callback == null)
        {
            return;
        }
        if (isUnique)
        {
            _Remove(callback);
        }
        Entry entry = new Entry();
        entry.callback = callback;
        entry.msgArg = msgArg;
        entry.delay = delay;
        entry.unit = unit;
        _Arm(entry);
        _entries.Add(entry);
    }

    private void _Remove(Delegate callback)
    {
        if (callback == null)
        {
            return;
        }
        _entries.RemoveAll(e => e.callback.Equals(callback));
    }

    private static float _Clock(DelayCallUnitTimeType unit)
    {
        return unit == DelayCallUnitTimeType.RealTime ? Time.realtimeSinceStartup : Time.time;
    }

    private static void _Arm(Entry entry)
    {
        entry.framesLeft = Math.Max(entry.delay, 1);
        entry.armedFrame = Time.frameCount;
        entry.dueTime = _Clock(entry.unit) + Math.Max(entry.delay, 0);
    }

    private static bool _IsDue(Entry entry)
    {
        if (entry.unit == DelayCallUnitTimeType.Frame)
        {
            // Frames are counted from the frame after the one the entry was armed in.
            if (Time.frameCount != entry.armedFrame)
            {
                entry.framesLeft--;
            }
            return entry.framesLeft <= 0;
        }
        return _Clock(entry.unit) >= entry.dueTime && Time.frameCount != entry.armedFrame;
    }

    private void Update()
    {
        Entry[] snapshot = _entries.ToArray();
        for (int i = 0; i < snapshot.Length; i++)
        {
            Entry entry = snapshot[i];
            // Removed by an earlier callback of this frame.
            if (!_entries.Contains(entry) || !_IsDue(entry))
            {
                continue;
            }
            MsgCallbackRepeat repeat = entry.callback as MsgCallbackRepeat;
            try
            {
                if (repeat == null)
                {
                    _entries.Remove(entry);
                    ((MsgCallback)entry.callback)(entry.msgArg);
                }
                else if (repeat(entry.msgArg) == Repeat.Continue)
                {
                    _Arm(entry);
                }
                else
                {
                    _entries.Remove(entry);
                }
            }
            catch (Exception e)
            {
                _entries.Remove(entry);
                Debug.LogError("DelayCallManager: callback failed: " + e);
            }
        }
    }
}
