/*
 * Scrolls a vertical NGUI task list so the selected task button stays in view. Buttons are
 * registered per task type with BindTaskButton, and the grid and scroll view come from
 * Initialization. SetTaskType or OnClickButton pick the selected button and keep it in
 * mClickGameObject. OnEnable then turns that button's row and the count of active grid children
 * into a vertical drag amount from fixed tables and applies it. One live instance is exposed
 * through a static reference that Awake sets and OnDestroy clears.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
public class TaskShotcutInfoPos:MonoBehaviour
{
	/// <summary>
	/// Task-type keys used with BindTaskButton and SetTaskType; the main types and the EX types
	/// share one range, 1 to 8, without overlap.
	/// </summary>
	public const int TASK_TYPE_MAIN = 1;
	public const int TASK_TYPE_DAY = 2;
	public const int TASK_TYPE_OFFER = 3;
	public const int TASK_TYPE_BRANCH = 4;

	public const int TASK_EX_TYPE_DAILY = 5;
	public const int TASK_EX_TYPE_DAILY_ESCORT_COMMON = 6;				
	public const int TASK_EX_TYPE_DAILY_ESCORT_INFO = 7;			
	public const int TASK_EX_TYPE_TREASURE = 8;	
	
	
	
	/// <summary>
	/// Instance returns null before Awake runs or after the object is destroyed, so callers must
	/// check it.
	/// </summary>
	static TaskShotcutInfoPos gInstance;
	Dictionary<int,GameObject> mDirButton = new Dictionary<int, GameObject>();
	UIGrid mGrid;
	UIScrollView mScrollView;
	GameObject mClickGameObject;
	private bool isScrollActive = true;
	/// <summary>
	/// Fallback drag amount for rows and list sizes that have no table entry, including any list of
	/// more than seven rows.
	/// </summary>
	float defaultScrollInterval;
	
	public static TaskShotcutInfoPos Instance() 
	{
		return gInstance;
	}
	
	public void Initialization(UIGrid grid, UIScrollView scrollView)
	{
		mGrid = grid;
		mScrollView = scrollView;
		if(mGrid == null || mScrollView == null) {
			return;
		}
	}
	
	public void BindTaskButton(int taskType, GameObject go)
	{
		// Dictionary.Add throws on a task type that is already bound, so each type can be bound
		// only once per instance.
		mDirButton.Add(taskType, go);
	}
	
	public void OnClickButton(GameObject go)
	{
		mClickGameObject = go;
	}
	
	public void SetTaskType(int taskType,bool isImmediately = false)
	{
		// A bound type wins. Otherwise the previous selection is kept, and only when there is none
		// does the loop below pick the first active button whose UIToggle is on, in dictionary
		// order.
		if(mDirButton.ContainsKey(taskType))
		{
			mClickGameObject = mDirButton[taskType];
		}
        if (mClickGameObject == null)
        {
            foreach (KeyValuePair<int, GameObject> goPair in mDirButton)
            {
                if (goPair.Value.activeInHierarchy == false)
                {
                    continue;
                }
                UIToggle toggle = goPair.Value.GetComponent<UIToggle>();
                if (toggle == null)
                {
                    continue;
                }

                if (toggle.value == true)
                {
                    mClickGameObject = goPair.Value;
                    break;
                }
            }
        }
        else
        {
            //如果已经有点击了，那么重新定位一下，有些情况
            //需要重新定位
            if (isImmediately == true)
            {
                // Repositions now instead of waiting for the next OnEnable; a selection found by
                // the fallback loop is not positioned here.
                OnEnable();
            }
        }


	}
	
	void Awake()
	{
		gInstance = this;
	}
	
	void OnDestroy()
	{
		gInstance = null;
	}
	
	void OnEnable()
	{		
		// mGrid is not checked here; Initialization assigns it together with mScrollView.
		if(mScrollView == null || mClickGameObject == null || mClickGameObject.activeInHierarchy == false)
		{
			return;
		}
		int childs = mGrid.transform.childCount;
		// Row number from the button's height in the grid, counting from 1. Example: cellHeight 80
		// and localPosition.y -160 give 2 + 1 = 3.
		int index= (int)Mathf.Abs( mClickGameObject.transform.localPosition.y / mGrid.cellHeight) + 1;
		// Only active children count toward the list size, so hidden task rows do not shift the
		// tables below.
		for(int i=0;i<mGrid.transform.childCount;i++)
		{
			GameObject go=mGrid.transform.GetChild(i).gameObject;
			if(!NGUITools.GetActive(go))
			{
				childs-=1;
			}
		}
		isScrollActive = true;
		float scorllInt = defaultScrollInterval;

        // The tables map (visible count, row) to a drag amount from 0 at the top to 1 at the
        // bottom. Example: 6 rows with row 3 selected gives 0.67, and the last rows of each size
        // clamp to 1.0.
        if (childs == 2 || childs == 1) //任务只有1、2个时，滚动是不生效的
        {
            scorllInt = defaultScrollInterval;
            isScrollActive = false;
        }
        else if (childs == 3)
		{
			switch(index)
			{
			case 3:
				//最后一条
				scorllInt = 1.0f;
				break;
			default:
				scorllInt = defaultScrollInterval;
				break;

			}
		}
		else if(childs == 4)
		{
			switch(index)
			{
			case 2:
				//第二条的位置
				scorllInt = 1.0f;
				break;
			case 3:
				//倒数第二条
				scorllInt = 1.0f;
				break;
            case 4:
                //最后一条
                scorllInt = 1.0f;
                break;
            default:
				scorllInt = defaultScrollInterval;
				break;

			}
		}
		else if(childs == 5)
		{
			switch(index)
			{
			case 2:
				//第二条的位置
				scorllInt = 0.505f;
				break;
			case 3:
				scorllInt = 1.0f;
				break;
			case 4:
				//倒数第二条
				scorllInt = 1.0f;
				break;
			case 5:
				//最后一条
				scorllInt = 1.0f;
				break;
			default:
				scorllInt = defaultScrollInterval;
				break;
			
			}
		}
		else if(childs == 6)
		{
			switch(index)
			{
			case 2:
				//第二条的位置
				scorllInt = 0.332f;
				break;
			case 3:
				scorllInt = 0.67f;
				break;
			case 4:
				scorllInt = 1.0f;
				break;
			case 5:
				//倒数第二条
				scorllInt = 1.0f;
				break;
			case 6:
				//最后一条
				scorllInt = 1.0f;
				break;
			default:
				scorllInt = defaultScrollInterval;
				break;
			
			}
		}
		else if(childs == 7)
		{
			switch(index)
			{
			case 2:
				//第二条的位置
				scorllInt = 0.247f;
				break;
			case 3:
				scorllInt = 0.497f;
				break;
			case 4:
				scorllInt = 0.754f;
				break;
			case 5:
				scorllInt = 1.0f;
				break;
			case 6:
				//倒数第二条
				scorllInt = 1.0f;
				break;
			case 7:
				//最后一条
				scorllInt = 1.0f;
				break;
			default:
				scorllInt = defaultScrollInterval;
				break;
			
			}
		}
				
		// With one or two rows the list does not scroll, so the position is left as it is.
		if (isScrollActive == false)
		{
			return;
		}

		// The horizontal drag stays 0; only the vertical amount from the table changes.
		mScrollView.SetDragAmount(0.0f,scorllInt, false);
		mScrollView.UpdatePosition();
	}
}
