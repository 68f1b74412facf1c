/*
 * Shows queued tip texts as items that rise from y -100 through fixed slots and then fade out.
 * Update calls ShowMessage, which shows at most one message per 0.66 seconds, reusing a hidden
 * pooled item or cloning one. FlyTop moves the item to -65. On arrival, FlyNext gives it a move
 * record at index 0, moves it up one slot and pushes every other tracked item up one slot. Items
 * already at the top fade out. A static instance lets TipItem unregister itself when destroyed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TipsGetItem2 : MonoBehaviour {

	class MoveData {
		public TipItem mItem;
		public int mIndex;
		public float delayDestroy;
        public static MoveData Create(TipItem item, int iIndex) {
			MoveData data = new MoveData();
			data.mItem = item;
			data.mIndex = iIndex;
			data.delayDestroy = 0;
			return data;
		}
	}

    private static TipsGetItem2 gInstance;

    public List<TipItem> mListTipItem;

	private int mInitY = -100;
	private int mPosMoveToY00 = -65;
	private int mPosMoveToY01;
	private int mPosMoveToY02;
	private int mItemHeight = 25;
	private float mDelayTime = 0;
	private float mDelayMaxTime = 0.66f;

	private List<MoveData> mListMoveEnd = new List<MoveData>();
	private Dictionary<TipItem, int> mDirMoveEnd = new Dictionary<TipItem, int>();
    private Queue<string> mQueueMessage = new Queue<string>();

    public static TipsGetItem2 Instance() {
        return gInstance;
    }

	public void AddMsg(string text) {
        // When more than four texts are waiting, the oldest is dropped and the new text is not
        // queued.
        if (mQueueMessage.Count > 4)
        {
            mQueueMessage.Dequeue();
            return;
        }

        mQueueMessage.Enqueue(text);
    }

    public void RemoveItemCache(TipItem item) {
        mListTipItem.Remove(item);

        // Only the first matching move record is removed.
        for (int i = 0; i < mListMoveEnd.Count; i++)
        {
			if(mListMoveEnd[i].mItem != null && mListMoveEnd[i].mItem == item) {
                mListMoveEnd.RemoveAt(i);
                break;
            }
        }

        mDirMoveEnd.Remove(item);
    }

	void Awake() {
		// The most recently awakened instance is the one Instance returns; it is cleared on
		// destroy.
		gInstance = this;
		Vector3 initV = Vector3.zero;
		for (int i = 0; i < mListTipItem.Count; i++) {
			GameObject tmpItem = mListTipItem[i].gameObject;
			tmpItem.SetActive(false);
			tmpItem.transform.localPosition = new Vector3(initV.x, mInitY, initV.z);
		}
			
		// With the defaults the slots sit at -65, -40 and -15.
		mPosMoveToY01 = mPosMoveToY00 + mItemHeight;
		mPosMoveToY02 = mPosMoveToY01 + mItemHeight;
	}

	void Update() {
		ShowMessage();
	}

	void OnDestroy() {
		gInstance = null;
	}

    void ShowMessage()
    {
        if (this.mQueueMessage.Count == 0) {
			return;
		}
		// mDelayTime starts at 0, so the first message shows at once and each later one waits 0.66
		// seconds; the timer is left alone while the queue is empty.
		if (mDelayTime >= 0)
		{
			mDelayTime -= Time.deltaTime;
			if (mDelayTime > 0)
			{
				return;
			}
			else
			{
				mDelayTime = mDelayMaxTime;
			}
		}
        // Records of items that went inactive are dropped before a new item joins, so the push-up
        // loop skips them.
        ClearUnActiveItem();
        string text = this.mQueueMessage.Dequeue();

        TipItem item = GetActiveItem();
		item.Render(text, this);
		FlyTop(item);
	}

	void FlyTop(TipItem item) {
		Vector3 v = item.transform.localPosition;
		v = new Vector3(v.x, mInitY, v.z);
		Vector3 end = new Vector3(v.x, mPosMoveToY00, v.z);
		item.AddMoveToTween(v, end, (TipItem arg) =>
		{
			MoveData data = MoveData.Create(item, 0);
			mListMoveEnd.Add(data);
			FlyNext(data, true);
		});
	}

	void FlyNext(MoveData data, bool changeOther) {
		Vector3 v = data.mItem.transform.localPosition;
		Vector3 v2 = new Vector3(v.x, 0, v.z);
		bool move = false;
		// Items already hidden are neither moved nor reindexed.
		if (!data.mItem.gameObject.activeInHierarchy) {
			return;
		}
		// Index 0 moves to -40 and index 1 to -15; an item already at index 2 fades out instead.
		switch (data.mIndex) {
		case 0:
			v2.y = mPosMoveToY01;
			data.mIndex = 1;
			break;
		case 1:
			v2.y = mPosMoveToY02;
			data.mIndex = 2;
			break;
		default:
			move = true;
			break;
		}
		if (move) {
			SetUnActiveItem(data.mItem);
		} else {
            data.mItem.AddMoveToTween(v, v2, (TipItem arg) =>
            {
                // Each finished step starts a one-second countdown in TipItem, after which a
                // settled item fades on its own.
                data.mItem.SetDelayDestroy(1);
            });
            // Only the newest item pushes the others; the nested calls pass false, so each other
            // item moves one step.
            if (changeOther) {
                for (int i = 0; i < mListMoveEnd.Count; i++) {
                    if (mListMoveEnd[i] != data) {
                        FlyNext(mListMoveEnd[i], false);
                    }
                }
            }
        }
	}

	void ClearUnActiveItem() {
		if (mListMoveEnd.Count > 0) {
			MoveData tmpDara = null;
			// Walking backward keeps RemoveAt from skipping the next entry.
			for (int i = mListMoveEnd.Count - 1; i >= 0; i--) {
				tmpDara = mListMoveEnd[i];
				if (tmpDara.mItem != null && tmpDara.mItem.gameObject != null && !tmpDara.mItem.gameObject.activeInHierarchy) {
					mListMoveEnd.RemoveAt(i);
				}
			}
		}
	}

	void SetUnActiveItem(TipItem item) {

		if (item != null && item.gameObject.activeInHierarchy) {
            item.PlayTweenAlphaToDisable((TipItem arg) =>
            {
                item.gameObject.SetActive(false);
                // Returning to the entry height readies the item for reuse by GetActiveItem.
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, mInitY, item.transform.localPosition.z);
            });
		}
	}

	TipItem GetActiveItem() {
		TipItem tmpItem = null;
		int i = 0;
		for (i = 0; i < mListTipItem.Count; i++) {
			tmpItem = mListTipItem[i];
			if (!tmpItem.gameObject.activeInHierarchy) {
				tmpItem.gameObject.SetActive(true);
				return tmpItem;
			}
		}
        // When every item is active, the last one is cloned under the first item's parent with
        // rotation and scale reset, then added to the pool; the list must not be empty.
        tmpItem = UnityEngine.Object.Instantiate(tmpItem);
        tmpItem.transform.parent = mListTipItem[0].transform.parent;
        mListTipItem.Add(tmpItem);
        tmpItem.transform.localEulerAngles = Vector3.zero;
        tmpItem.transform.localScale = Vector3.one;
        tmpItem.transform.localPosition = new Vector3(tmpItem.transform.localPosition.x, 0f, tmpItem.transform.localPosition.z);
        tmpItem.gameObject.SetActive(true);
        return tmpItem;
    }
}
