/*
 * Animates a row of toggle objects when one is clicked. The clicked object stays put, those listed
 * before it slide left and those after it slide right by nX, and the SelectGo marker moves onto
 * the clicked object. Init lazily turns nChangeObjList into ObjData records holding start
 * positions, ResPos resets each record and sets its direction, and PlayFun steps all records each
 * frame until the slide ends.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class ChangeTog:MonoBehaviour
{
    public class ObjData
    {
        public Vector3 pos;
        public Vector3 sca;
        public GameObject go;
        public int type = 1;

        private float mTotalDp;

        /// <summary>
        /// Adds dp to the running offset on each call, clamps it at max and returns true once max
        /// is reached. Type -1 places the object left of pos, 1 right, and 0 leaves it at pos. With
        /// no go it returns false.
        /// </summary>
        public bool trans(float max,float dp,float sca)
        {
            if (go == null)
            {
                return false;
            }
            bool isEnd = false;
            mTotalDp += dp;
            if (mTotalDp >= max)
            {
                isEnd = true;
                mTotalDp = max;
            }
            Vector3 endPos = pos;
            if (type == -1)
            {
                endPos.x -= mTotalDp;
            }
            else if (type == 1)
            {
                endPos.x += mTotalDp;
            }
            else if (type == 0)
            {

            }
            go.transform.localPosition = endPos;
            
            return isEnd;
        }

        public void setType(int ty, bool isScal = true)
        {
            type = ty;
            if (go != null)
            {
                go.transform.localPosition = pos;
            }
            mTotalDp = 0;
        }
    }

    public List<GameObject> nChangeObjList = new List<GameObject>();
    public GameObject SelectGo = null;

    public float nScal = 1.2f;
    public float nX = 20;
    private float nSpeed = 5;

    private GameObject mCurGo;
    private bool mIsInit = false;
    private List<ObjData> mData = new List<ObjData>();
    private ObjData mSelectData = new ObjData();
    private bool mIsADDEven = false;

    /// <summary>
    /// The flag from the most recent call decides, for every entry, whether Init hooks its click
    /// listener.
    /// </summary>
    public void addBtTog(GameObject ui,bool isAddEven = false)
    {
        mIsADDEven = isAddEven;
        nChangeObjList.Add(ui);
    }
    void Init()
    {
        // Runs once, so objects added after the first click never get records.
        if (!mIsInit && nChangeObjList.Count > 0)
        {
            for (int i = 0; i < nChangeObjList.Count; i++)
            {
                if (mIsADDEven)
                {
                    Pool.GetComponent<UIEventListener>(nChangeObjList[i]).onClick = OnClickObje;
                }
                ObjData data = new ObjData();
                data.go = nChangeObjList[i];
                data.pos = nChangeObjList[i].transform.localPosition;
                data.sca = nChangeObjList[i].transform.localScale;
                mData.Add(data);
            }

            if (SelectGo != null)
            {
                mSelectData.go = SelectGo;
                mSelectData.pos = Vector3.zero;
                mSelectData.sca = SelectGo.transform.localScale;
                mSelectData.setType(0);
            }
            mIsInit = true;
        }
    }
    void Start()
    {

    }
    void ResPos(GameObject go)
    {
        // Direction flips from -1 to 1 at the clicked object: clicking the third of four gives -1,
        // -1, 0, 1.
        int t = -1;
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].go == go)
            {
                t = 1;
                mData[i].setType(0);
            }
            else
            {
                mData[i].setType(t);
            }
        }
        
        if (mSelectData.go != null)
        {
            mSelectData.go.transform.parent = go.transform;
            mSelectData.go.transform.localScale = mSelectData.sca;
        }
        // The marker's pos is zero, so this centres it on the clicked object it was just parented
        // to.
        mSelectData.setType(0,false);
    }
    public void OnClickObje(GameObject go)
    {
        if (mCurGo == go)
        {
            return;
        }
        Init();
        
        mCurGo = go;
        ResPos(go);

        // Stopping the previous animation keeps two loops from moving the same objects; setType
        // has already restarted every offset from 0.
        StopAllCoroutines();
        StartCoroutine(PlayFun());
    }
    IEnumerator PlayFun()
    {
        yield return 0;
        float sp = nX / nSpeed;
        while (true)
        {
            bool isEnd = false;
            // With nX 20 and nSpeed 5, every record ends on the fourth step. Keeping only the last
            // record's result works because all were reset together and advance by the same step.
            for (int i = 0; i < mData.Count; i++)
            {
                isEnd = mData[i].trans(nX, nSpeed, (nScal - 1) / sp);
            }
            // Max and step 0 hold the marker at its pos every frame.
            mSelectData.trans(0, 0, (nScal - 1) / sp);
            if (isEnd)
            {
                break;
            }
            yield return 0;
        }
    }
}
