/*
 * Manages a list of UI items cloned from itemTemplate, reusing deactivated items from a free queue
 * instead of destroying them. Add takes a free item or clones one and records it in itemList;
 * Remove parks it under Pool.instance or destroys it; Init returns every item. FillDataList fills
 * the list over several frames through FillDataListParam callbacks, one fill at a time, and an
 * optional task queue lets adds and actions run later from a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PoolViewItem : PoolViewShowItem {

	public GameObject itemTemplate;
	public GameObject parent;

	private bool enableAsyn = false;
	protected bool enableAddAsyn = false;
	const int CMD_ADD  = 1;
	const int CMD_RUN = 2;

	private int asynCount = 10;

	class AsynTaskData{
		public int cmd;
		public object data;
	}

	class AsynAddData{
		public GameObject parent;
		public GameObject itemTemplate;
		public Action<GameObject> onComplete;
	}

	public virtual int ItemCount{
		get{
			return itemCount;
		}
		// Clamped to 0..itemList.Count; Add appends to itemList before incrementing, so the new
		// count fits. Example: with 3 items, setting 5 stores 3 and setting -1 stores 0.
		private set{
			if(value < 0)
				value = 0;
			int length = itemList.Count;
			if(value > length)
				value = length;
			itemCount = value;
		}
	}
	private int itemCount = 0;

	public void ForEach(Action<GameObject> action){
		if(action == null)
			return;
		itemList.ForEach(action);
	}

	public void ForEach<T>(Action<T> action) where T : Component{
		if(action == null)
			return;
		ForEach(delegate(GameObject e) {
			T t = e.GetComponent<T>();
			if(t)
				action(t);
		});
	}

	public List<GameObject> GetList(){
		return itemList;
	}

	/// <summary>
	/// Entries are null for items without a T, so the result keeps itemList's length and order.
	/// </summary>
	public List<T> GetList<T>() where T : Component{
		return GetList().ConvertAll(e => e.GetComponent<T>());
	}

	private List<GameObject> itemList = new List<GameObject>();
	Queue<AsynTaskData> asynTaskQueue;
	Queue<GameObject> freeItemQueue = new Queue<GameObject>();

	UIGrid _grid;
	bool hasInitGrid;
	/// <summary>
	/// The lookup runs once; a missing UIGrid is cached too, so later calls return null without
	/// searching again.
	/// </summary>
	UIGrid grid
	{
		get
		{
			if(!hasInitGrid)
			{
				_grid = gameObject.GetComponent<UIGrid>();
				hasInitGrid = true;
			}
			return _grid;
		}
	}

	void Awake(){
		// Flags are set on the template before any clone, so items added afterwards copy them.
		TaskAwardItem taskAwardItem = itemTemplate.GetComponent<TaskAwardItem>();
		if(taskAwardItem) {
			taskAwardItem.iconHasBg = true;
			taskAwardItem.isHideGoldOrExpBg = false;
		}

		// asynTaskQueue is created only here or received through BindChild; AsynRun and AsynAdd
		// enqueue into it.
		if(enableAsyn){
			enableAddAsyn = true;
			asynTaskQueue = new Queue<AsynTaskData>();
			StartCoroutine( Loop() );
		}

		if(grid == null)
			return;
	}

	void OnDestroy(){
		while(freeItemQueue.Count > 0){
			Destroy(freeItemQueue.Dequeue());
		}
	}

	public void SetActiveGroup() {
		for(int i=0; i < itemList.Count;++i) {
			if(itemList[i] != null) {
				itemList[i].SetActive(false);
			}
		}
	}

	IEnumerator  Loop(){
		DaltaVo.Log("Start Thread");
		while(true){
			while(asynTaskQueue.Count == 0)
				yield return null;
			for(int i=0; i < asynCount && asynTaskQueue.Count != 0; ++i){
				AsynTaskData head = asynTaskQueue.Dequeue();
				AsynRender(head);
			}
		}
	}

	/// <summary>
	/// The child shares this instance's queue, so its tasks run in this instance's Loop: RenderAdd
	/// adds to this instance's list and RenderRun passes this instance.
	/// </summary>
	public void BindChild(PoolViewItem child) {
		child.asynTaskQueue = asynTaskQueue;
		child.enableAddAsyn = enableAddAsyn;
	}

	void AsynRender(AsynTaskData head){
		switch(head.cmd){
		case CMD_ADD:
			RenderAdd((AsynAddData) head.data);
			break;
		case CMD_RUN:
			RenderRun((Action<PoolViewItem>) head.data);
			break;
		}
	}

	void RenderRun(Action< PoolViewItem > runFun){
		if(runFun != null)
			runFun(this);
	}

	void RenderAdd(AsynAddData asynAddData){
		GameObject item = Add(asynAddData.parent, asynAddData.itemTemplate);
		if(asynAddData.onComplete != null)
			asynAddData.onComplete(item);
	}

	public virtual void Init(){
		for( int i = 0; i < itemList.Count; ++i){
			Remove(itemList[i]);
		}
		itemList.Clear();
		// Clearing the flag also ends a running AsynFillDataList early, since its loop checks the
		// flag before each item.
		isRenderAsyn = false;
	}

	public virtual T Add<T>() where T : Component{
		return Add<T>(parent, itemTemplate);
	}

	public virtual void AsynAdd<T>(Action<PoolViewItem, T> onComplete) where T : Component{
		AsynAdd<T>(parent, itemTemplate, onComplete);
	}

	public void AsynRun(Action<PoolViewItem> runFun){
		AsynTaskData task = new AsynTaskData();
		task.cmd = CMD_RUN;
		task.data = runFun;
		asynTaskQueue.Enqueue(task);
	}

	protected void AsynAdd<T>(GameObject parent, GameObject itemTemplate, Action<PoolViewItem, T> onComplete) where T : Component{
		AsynTaskData task = new AsynTaskData();
		task.cmd = CMD_ADD;
		AsynAddData addData = new AsynAddData();
		addData.itemTemplate = itemTemplate;
		addData.parent = parent;
		addData.onComplete = delegate(GameObject e) {
			if(onComplete == null)
				return;
			onComplete(this, e.GetComponent<T>());
		};
		task.data = addData;
		asynTaskQueue.Enqueue(task);
	}

	protected T Add<T>(GameObject addParent, GameObject addItemTemplate) where T : Component{
		return Add(addParent, addItemTemplate).GetComponent<T>();
	}

	protected GameObject Add(GameObject addParent, GameObject addItemTemplate){
		GameObject item;
		if(freeItemQueue.Count == 0){
			item = NGUITools.AddChild(addParent, addItemTemplate);
		} else {
			item = freeItemQueue.Dequeue();
			item.transform.parent = addParent.transform;
		}

		itemList.Add(item);
		PoolViewShowItem showItem = item.GetComponent<PoolViewShowItem>();
		if(showItem != null) {
			showItem.isShow = true;
		}
		item.SetActive(true);
		ItemCount += 1;
		return item;
	}

	protected virtual void Remove(GameObject item){
		// At most eleven items stay parked: once more than ten are queued, further removed items
		// are destroyed.
		if(freeItemQueue.Count > 10){
			Destroy(item);
		} else {
			freeItemQueue.Enqueue(item);
			item.SetActive(false);
			item.transform.parent = Pool.instance.transform;
		}
		ItemCount -= 1;
	}

	public virtual void Reposition(bool forceRefresh=false)
	{
		// Unity cannot start a coroutine on an inactive object, so nothing happens then.
		if(gameObject.activeInHierarchy)
			StartCoroutine(DoReposition());
	}

    private bool isRenderAsyn = false;
	public virtual void FillDataList<DataType, ChildObject>(FillDataListParam<DataType, ChildObject> fillDataListParam) where ChildObject : Component
	{
		if(fillDataListParam.dataList == null)
			return;
		StartCoroutine(AsynFillDataList<DataType, ChildObject>(fillDataListParam));
	}

	protected IEnumerator  AsynFillDataList<DataType, ChildObject>(FillDataListParam<DataType, ChildObject> fillDataListParam) where ChildObject : Component{
		yield return null;
		// Only one fill runs at a time; a second call waits frame by frame until the first clears
		// isRenderAsyn.
		while(isRenderAsyn){
			DaltaVo.Log("AsynFillDataList11");
			yield return null;
		}
		isRenderAsyn = true;
		int i = 0;
		int length = fillDataListParam.dataList.Count;
		for(; i < length && isRenderAsyn;){
			ChildObject item = Add<ChildObject>();
			fillDataListParam.OnSetInfo(fillDataListParam.dataList[i], item, fillDataListParam.exParams);
			++i;
			// Only the first step of the returned enumerator runs and its value is yielded on.
			// Example: with 3 items OnReposition gets i = 1, 2, 3 in the loop and 3 again below.
			if(fillDataListParam.OnReposition != null){
				IEnumerator ie = fillDataListParam.OnReposition(this, i, length, fillDataListParam.exParams);
				if(ie != null && ie.MoveNext())
					yield return ie.Current;
			}
		}
		if(fillDataListParam.OnReposition != null){
			IEnumerator ie = fillDataListParam.OnReposition(this, i, length, fillDataListParam.exParams);
			if(ie != null && ie.MoveNext())
				yield return ie.Current;
		}
		isRenderAsyn = false;
		if(fillDataListParam.OnComplete != null)
			fillDataListParam.OnComplete();
		yield break;
	}

	IEnumerator DoReposition()
	{
		yield return 0;
		yield return 1;
		if(grid != null)
			grid.Reposition();
	}

}


public class PoolViewShowItem : MonoBehaviour{
	public bool isShow = true;
}


/// <summary>
/// OnSetInfo fills one item from one data entry with exParams; OnReposition receives the pool,
/// items done, total and exParams; OnComplete runs when the fill ends.
/// </summary>
public class FillDataListParam<DataType, ChildObject> where ChildObject : Component{
	public List<DataType> dataList;
	public Action<DataType, ChildObject, object> OnSetInfo;
	public Func< PoolViewItem, int, int, object, IEnumerator> OnReposition;
	public Action OnComplete;
	public object exParams;
}
