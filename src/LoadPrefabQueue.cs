/*
 * Spreads prefab loads over frames. Each request queues a parent, a pool path, a local position
 * and an active flag. Update takes one request from the Pool every mDelayFrameMax frames. The
 * singleton GameObject is created on demand by Instance. It destroys itself on the first Update
 * that finds the queue empty, so a later Instance call builds a fresh one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


// 加载预设队列
public class LoadPrefabQueue : MonoBehaviour
{
    class QueueData
    {
        public GameObject mParent;
        public string mPkgPath;
        public Vector3 mPosition;
        public bool mIsActive;
    }

    static LoadPrefabQueue gInstance = null;

    Queue<QueueData> mQueueLoad = new Queue<QueueData>();

    public static LoadPrefabQueue Instance()
    {
        if (gInstance == null)
        {
            if (gInstance == null)
            {
                GameObject setter = new GameObject();
                setter.name = "LoadPrefabQueue";
                gInstance = setter.AddComponent<LoadPrefabQueue>();
            }
            return gInstance;
        }
        return gInstance;
    }
        

    public void AddLoadPrefab(GameObject parent, string szPkg , Vector3 position , bool isActive = true)
    {
        // A request with a null parent or an empty path is logged and dropped.
        if(parent == null)
        {
            JZLog.LogError("You can not load prefab with a null parent arg!");
            return;
        }

        if(string.IsNullOrEmpty(szPkg))
        {
            JZLog.LogError("You can not load prefab with a null pkg arg!");
            return;
        }
        QueueData data = new QueueData();
        data.mParent = parent;
        data.mPkgPath = szPkg;
        data.mPosition = position;
        data.mIsActive = isActive;
        mQueueLoad.Enqueue(data);
    }

    int mDelayFrame = 1;
    int mDelayFrameMax = 1;
    public void SetDelayFrame(int iFrame)
    {
        // Values below 1 become 1, meaning one load per frame; a value of 3 loads one prefab every
        // third frame.
        mDelayFrame = Mathf.Max(1, iFrame);
        mDelayFrameMax = Mathf.Max(1, iFrame);
    }


    void Awake()
    {
        gInstance = this;
    }

    void Update()
    {
        if(mQueueLoad.Count == 0)
        {
            // Because the object goes away as soon as the queue is empty, requests must be added
            // before the instance's next Update runs.
            NGUITools.DestroyImmediate(gameObject);
            gInstance = null;
            return;
        }
        if (mDelayFrame > 1)
        {
            --mDelayFrame;
        }
        else
        {
            mDelayFrame = mDelayFrameMax;
            QueueData data = mQueueLoad.Dequeue();
            // A parent destroyed while its request waited is logged and its entry is skipped, and
            // the delay counter starts over for the next one.
            if (data.mParent == null )
            {
                JZLog.LogError("You have Destroy Parent , can not load resources == " + data.mPkgPath);
            }
            else
            {
                GameObject obj = Pool.Get(data.mPkgPath , data.mParent.transform);
                if( obj != null )
                {
                    obj.SetActive(data.mIsActive);
                    obj.transform.localPosition = data.mPosition;
                }
            }
        }
    }

    void OnDestroy()
    {
        gInstance = null;
    }
}
