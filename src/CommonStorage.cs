using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of slots made from template: Build(num) clears the subclass's slot list (ClearStorage),
/// keeps num slot objects under grid (or this object), hands each to GetSlot, lays the grid out
/// and calls OnBuildFinish (a frame later while active). On Start, _InitStorage builds defaultSlotNum slots unless a subclass
/// does its own set-up.
/// </summary>
public class CommonStorage : MonoBehaviour
{
    public GameObject template;

    public UIGrid grid;

    public UIScrollView scrollview;

    public int defaultSlotNum = 15;

    public Action<GameObject> OnBuildFinish;

    private readonly List<GameObject> _slotObjects = new List<GameObject>();

    public void Start()
    {
        _InitStorage();
    }

    public void Build(int num, bool finish = true)
    {
        ClearStorage();
        if (template == null)
        {
            Debug.LogError("CommonStorage " + name + ": no slot template");
        }
        else
        {
            Transform parent = grid != null ? grid.transform : transform;
            if (template.transform.parent == parent)
            {
                template.SetActive(false);
            }
            while (_slotObjects.Count < num)
            {
                GameObject go = Instantiate(template);
                go.name = template.name + _slotObjects.Count;
                Vector3 scale = template.transform.localScale;
                go.transform.parent = parent;
                go.transform.localScale = scale;
                _slotObjects.Add(go);
            }
        }
        for (int i = _slotObjects.Count - 1; i >= Math.Max(num, 0); --i)
        {
            Destroy(_slotObjects[i]);
            _slotObjects.RemoveAt(i);
        }
        for (int i = 0; i < _slotObjects.Count; i++)
        {
            GetSlot(_slotObjects[i]);
        }
        if (grid != null)
        {
            grid.Reposition();
        }
        if (!finish)
        {
            return;
        }
        // The finish callback runs a frame later, as the slots' own set-up does: a view that builds
        // in OnEnable sets OnBuildFinish in its Start, which comes before that frame.
        if (isActiveAndEnabled)
        {
            StartCoroutine(FinishBuild());
        }
        else if (OnBuildFinish != null)
        {
            OnBuildFinish(gameObject);
        }
    }

    private System.Collections.IEnumerator FinishBuild()
    {
        yield return null;
        if (OnBuildFinish != null)
        {
            OnBuildFinish(gameObject);
        }
    }

    /// <summary>
    /// Build under the name CraftMediator uses for the strengthen storage; as UIItemStorage's Bulid_Sunny, without
    /// OnBuildFinish (the strengthen page's turns to the worn tab and fills it, which would come after every fill).
    /// </summary>
    public void Bulid_Sunny(int num)
    {
        Build(num, false);
    }

    public void HideAllSlot()
    {
        for (int i = 0; i < _slotObjects.Count; i++)
        {
            _slotObjects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Finds the scroll view the storage sits in when none is wired, and builds the default slots.
    /// </summary>
    protected virtual void _InitStorage()
    {
        if (scrollview == null)
        {
            scrollview = GetComponentInParent<UIScrollView>();
        }
        if (defaultSlotNum > 0)
        {
            Build(defaultSlotNum);
        }
    }

    /// <summary>
    /// A slot of the build: shown; subclasses also keep its slot component.
    /// </summary>
    protected virtual void GetSlot(GameObject go)
    {
        go.SetActive(true);
    }

    /// <summary>
    /// Called before a build; subclasses drop the slot components they kept.
    /// </summary>
    protected virtual void ClearStorage()
    {
    }
}
