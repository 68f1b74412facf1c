/*
 * Radio-style toggle groups kept in static tables keyed by group number: each initialised instance
 * joins its group's set, the checked member is recorded per group, and a single handler per group
 * is called whenever a member becomes checked. Trigger moves the check within a group, while
 * Enable and Disable set every member's enabled state. Group 0 is never added, recorded or given a
 * handler, so such toggles just flip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToggleBase : UIViewBase
{
    public class ToggleCheckedChangedEvent
    {
        public ToggleBase lastCheckedObject;
        public ToggleBase currentCheckedObject;
    }

    public class ToggleCheckedChangedEvent<T> where T : ToggleBase 
    {
        public T lastCheckedObject;
        public T currentCheckedObject;
    }

    /// <summary>
    /// Members of each group, added by Init and removed on disable or destroy.
    /// </summary>
    private static Dictionary<int, HashSet<ToggleBase>> dict = new Dictionary<int, HashSet<ToggleBase>>();
    /// <summary>
    /// Holds the checked member per group; entries are replaced by UpdateCheckDict and dropped when
    /// that member is removed.
    /// </summary>
    private static Dictionary<int, ToggleBase> checkedDict = new Dictionary<int, ToggleBase>();
    /// <summary>
    /// One handler per group; Register replaces any earlier one.
    /// </summary>
    private static Dictionary<int, Action<ToggleCheckedChangedEvent>> changedActionDict = new Dictionary<int, Action<ToggleCheckedChangedEvent>>();
    private static Dictionary<int, bool> stateDict = new Dictionary<int, bool>();

    public int group;

    public bool IsEnabled 
    {
        get
        {
            return isEnabled;
        }

        set
        {
            if (value == isEnabled)
            {
                return;
            }
            isEnabled = value;
            if (value) 
            {
                OnEnableRender();
            }
            else
            {
                OnDisableRender();
            }
        }
    }

    public bool IsChecked
    {
        get
        {
            return isChecked;
        }

        private set
        {
            if (value == isChecked)
            {
                return;
            }
            isChecked = value;
            // Becoming checked records this object and calls the group handler before the subclass
            // redraws; unchecking neither touches checkedDict nor calls the handler.
            if (value)
            {
                UpdateCheckDict();
                OnSetCheckedRender();
            }
            else
            {
                OnCancelCheckedRender();
            }
        }
    }

    public ToggleBase CheckedObject(int group)
    {
        if (group == 0)
        {
            return null;
        }
        if (checkedDict.ContainsKey(group))
        {
            return checkedDict[group];
        }
        return null;
    }

    private void UpdateCheckDict()
    {
        if (group == 0)
        {
            return;
        }
        ToggleBase lastObject = null;
        if (checkedDict.ContainsKey(group))
        {
            lastObject = checkedDict[group];
        }
        // The previous member is read before it is overwritten so the event can carry both; it is
        // not unchecked here, because Trigger does that.
        checkedDict[group] = this;
        if (changedActionDict.ContainsKey(group))
        {
            ToggleCheckedChangedEvent e = new ToggleCheckedChangedEvent();
            e.lastCheckedObject = lastObject;
            e.currentCheckedObject = this;
            changedActionDict[group](e);
        }
        
    }

    public static void Register(int group, Action<ToggleCheckedChangedEvent> action)
    {
        if (group == 0)
        {
            return;
        }
        changedActionDict[group] = action;
    }

    public static void Register<T>(int group, Action<ToggleCheckedChangedEvent<T>> action) where T:ToggleBase
    {
        // The typed handler is wrapped in an untyped one that casts both members with as, so a
        // member of another type arrives as null; a null handler is stored but does nothing.
        Register(group, e =>
        {
            if (action == null)
            {
                return;
            }
            ToggleCheckedChangedEvent<T> p = new ToggleCheckedChangedEvent<T>();
            p.currentCheckedObject = e.currentCheckedObject as T;
            p.lastCheckedObject = e.lastCheckedObject as T;
            action(p);
        });
    }
    private static void SetState(int group, bool state)
    {
        if (dict.ContainsKey(group))
        {
            var set = dict[group];
            foreach (var toggle in set)
            {
                toggle.IsEnabled = state;
            }
        }
    }

    public static void Enable(int group)
    {
        SetState(group, true);
    }

    public static void Disable(int group)
    {
        SetState(group, false);
    }
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        if (isInit)
        {
            return;
        }
        OnInit();
        AddToggle(this);
        IsEnabled = true;
        // Seeding isChecked with the opposite of startCheck makes the IsChecked setter always run,
        // so the first render happens, along with the group bookkeeping when the toggle starts
        // checked.
        isChecked = !startCheck;
        IsChecked = startCheck;
        isInit = true;
    }

    protected virtual void OnInit()
    {
    }

    public void Trigger()
    {
        // Trigger may be called before Awake, so it initialises first; a disabled toggle then
        // ignores it.
        if (!isInit)
        {
            Init();
        }
        if (!IsEnabled)
        {
            return;
        }
        if (!dict.ContainsKey(group))
        {
            IsChecked = !IsChecked;
            return;
        }
        var set = dict[group];
        if (!set.Contains(this))
        {
            IsChecked = !IsChecked;
            return;
        }
        // Triggering the checked member again does nothing, so Trigger never leaves a group with
        // no member checked.
        if (IsChecked)
        {
            return;
        }
        if (checkedDict.ContainsKey(group))
        {
            ToggleBase toggle = checkedDict[group];
            // The old member is unchecked first and then this one is checked, which records it and
            // calls the handler with the old member as the last one.
            toggle.IsChecked = false;
        }
        IsChecked = true;
    }

    private void OnEnable()
    {
        Init();
    }

    private void OnDisable()
    {
        RemoveToggle(this);
        // Clearing isInit lets OnEnable rerun Init, which rejoins the group and resets the checked
        // state to startCheck.
        isInit = false;
    }

    private void OnDestroy()
    {
        RemoveToggle(this);
        isInit = false;
    }

    protected static void AddToggle(ToggleBase toggle)
    {
        if (toggle.group == 0)
        {
            return;
        }
        if (!dict.ContainsKey(toggle.group))
        {
            dict[toggle.group] = new HashSet<ToggleBase>();
        }
        var set = dict[toggle.group];
        if (set.Contains(toggle))
        {
            return;
        }
        set.Add(toggle);
        dict[toggle.group] = set;
    }

    protected static void RemoveToggle(ToggleBase toggle)
    {
        if (!dict.ContainsKey(toggle.group))
        {
            return;
        }
        var set = dict[toggle.group];
        set.Remove(toggle);
        // The group's checked record is dropped only when it points at this toggle.
        if (checkedDict.ContainsKey(toggle.group))
        {
            if (checkedDict[toggle.group] == toggle)
            {
                checkedDict.Remove(toggle.group);
            }
        }
    }
    //对外的回调
    public bool startCheck;
    public bool isEnabled;
    public bool isChecked;
    public bool isInit;
    public Action<ToggleCheckedChangedEvent> OnCheckedChange;

    protected virtual void OnSetCheckedRender() { }
    protected virtual void OnCancelCheckedRender() { }
    protected virtual void OnEnableRender() { }
    protected virtual void OnDisableRender() { }
}
