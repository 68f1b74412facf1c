/*
 * Manages sort sub-buttons that are cloned from a template and laid out in a UITable, opening and
 * closing their tweens on click. CreateSortSubBT clones nSortSub under the same parent and records
 * it. Start hooks click handlers only for entries that exist by then, so buttons must be created
 * before Start. A click is mapped to a list index and, depending on CType, either opens that entry
 * and closes the others or tracks a single open entry through lastopen and lastIsOpened.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIScrollToggle : MonoBehaviour {
	public UITable nTables;
	private bool lastIsOpened;
	public CtrlType CType;
	public SortSubBT nSortSub;
	private List<SortSubBT> nSortSubList = new List<SortSubBT>();
	
	/// <summary>
	/// Index of the open entry in Toggle mode, or -1 when none is open.
	/// </summary>
	private int lastopen = -1;
	private int dirtytype = -1;

	public SortSubBT FindSortSubBt(Predicate<SortSubBT> pred)
	{
		return nSortSubList.Find (pred);
	}

	public List<SortSubBT> FindSortSubBts(Predicate<SortSubBT> pred)
	{
		return nSortSubList.FindAll (pred);
	}

    public void ForEach(Action<SortSubBT> fun)
    {
        nSortSubList.ForEach(fun);
    }

	public SortSubBT GetSubBt(int id)
	{
		// List.Find returns null when no entry's id matches.
		return FindSortSubBt (delegate(SortSubBT e) {
			return (int)e.mEventObject == id;
		});
	}


	public void ClickSubBT(int id) {
        for(int i=0; i<nSortSubList.Count; i++) {
            if((int)nSortSubList[i].mEventObject == id) {
				// Only the first entry with a matching id has its UIToggle set.
				nSortSubList[i].nBt.gameObject.GetComponent<UIToggle>().value = true;
                return;
            }
        }
	}

	public SortSubBT CreateSortSubBT(string name, object data, Action<object> envent = null, string iconName="")
    {
        GameObject go = GameObject.Instantiate(nSortSub.gameObject);
        go.transform.parent = nSortSub.gameObject.transform.parent;
        // The clone copies the template's parent, local position and scale, so the table lays it
        // out like the template.
        go.transform.localPosition = nSortSub.gameObject.transform.localPosition;
        go.transform.localScale = nSortSub.gameObject.transform.localScale;
        go.SetActive(true);
        SortSubBT sortBt = go.GetComponent<SortSubBT>();
        sortBt.SetInfo(name, data, envent, iconName)  ;
        nSortSubList.Add(sortBt);
        return sortBt;
    }

	void OnEnable()
    {
            nTables.Reposition();
    }

	void Start()
    {
        nTables.Reposition();
        for(int i=0; i<nSortSubList.Count; i++)
        {
			Pool.GetComponent<UIEventListener>(nSortSubList[i].nBt).onClick += OnClickbtnSort;
        }
        lastopen = -1;
    }

	void ToggleHideTween(int type)
    {
		if (type > nSortSubList.Count || type < 0) {
			return;
		}
        // Example: clicks on 2, 2, 3 first open 2, then flip lastIsOpened to false and reset
        // lastopen to -1, then open 3. Clicks on 2 then 3 instead call Play(true) on entry 2's
        // tween before recording 3 as open.
        if(lastopen == -1)
        {
            lastIsOpened = true;

            lastopen = type;
        }
        else if(lastopen == type)
        {
            //重复点击
            lastIsOpened = !lastIsOpened;

			if (!lastIsOpened) {
				lastopen = -1;
			} else {
				lastopen = type;
			}
        }
        else
        {
            if(lastIsOpened)
                nSortSubList[lastopen].nPlayTwen.Play(true);
            lastopen = type;
            lastIsOpened = true;
        }
    }

	/// <summary>
	/// An object that is not in the list yields 0, so it acts on the first entry. The callers'
	/// range checks therefore reject only an empty list.
	/// </summary>
	private int GetFindIndex(GameObject go)
	{
		int ret = 0;
		for(int i=0; i<nSortSubList.Count; i++)
		{
			if(nSortSubList[i].nBt.gameObject == go)
			{
				return i;
			}
		}
		
		return ret;
	}

	public void OnClickbtnSort(GameObject go)
	{
        int index = GetFindIndex(go);
		if (index < 0 || index >= nSortSubList.Count) {
			return ;
		}
		switch(CType)
		{
		case CtrlType.OnClick:
			OnClickHideTween(index);
			break;
		case CtrlType.Toggle:
			ToggleHideTween(index);
			break;
		}

	}

	public void ForceClickBtn(GameObject go)
	{
		int tIndex = GetFindIndex(go);
		if (tIndex < 0 || tIndex >= nSortSubList.Count) {
			return ;
		}
		OnClickHideTween(tIndex, true);
	}

	private void OnClickHideTween(int index, bool isForce = false)
    {
        for (int i = 0; i < nSortSubList.Count; i++)
        {
            if (i != index)
			{
				nSortSubList[i].SetTween(false);
            }
        }
		// The other entries are closed first. The chosen entry flips its current state, or is
		// forced open when isForce is set, so ForceClickBtn always leaves it open.
		nSortSubList[index].SetTween(isForce ? true : (!nSortSubList[index].CurrentTweenState));
    }
}
