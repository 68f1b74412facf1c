/*
 * Owns one UIViewBase that UIManager creates as a view under this GameObject from nType and
 * nTypePath. The view is created lazily the first time it is shown or requested. Callers can
 * change the path, which destroys the view and optionally rebuilds it. They can also show or hide
 * the view or fetch it as a typed component. Data passed to SetDataEx is kept and forwarded to the
 * current view and to any view created later by _CreateInstance.
 */
using UnityEngine;
using System;

public class ClonePrefab : MonoBehaviour
{
    //软编码
    public bool nStartInit = false;
    public UIManager.ObjectType nType = UIManager.ObjectType.OT_NONE;
    public string nTypePath = string.Empty;

    private object mDataEx;

    public void SetTypePath(string path, bool Show = true)
    {
        nTypePath = path;
        Clear();
        ShowViewBase(Show);
    }

    public void Reset()
    {
        Clear();
    }

    public void SetActive(bool isTrue)
    {
        gameObject.SetActive(isTrue);
        ShowViewBase(isTrue);
    }

    UIViewBase mViewBase;
    public UIViewBase viewBase { get { return mViewBase; } }

    /// <summary>
    /// Reading this creates the view when needed and always activates it.
    /// </summary>
    public UIViewBase instance
    {
        get
        {
            if (mViewBase == null)
            {
                _CreateInstance();
            }
            ShowViewBase(true);
            return mViewBase;
        }
    }

    [ContextMenu("Clear")]
    void Clear()
    {
        if (mViewBase != null)
        {
            // After DestroyImmediate, Unity's overloaded equality makes mViewBase compare equal to
            // null, so the next show or request creates a fresh view.
            DestroyImmediate(mViewBase.gameObject);
        }
    }
    void ShowViewBase(bool isTrue)
    {
        if (mViewBase != null)
        {
            mViewBase.gameObject.SetActive(isTrue);
        }
        else
        {
            // Hiding when no view exists creates nothing; showing creates one first.
            if (isTrue)
            {
                _CreateInstance();
                mViewBase.gameObject.SetActive(isTrue);
            }
        }
    }

    void Start()
    {
        if (nStartInit == true)
        {
            _CreateInstance();
        }
    }

    [ContextMenu("Execute")]
    void Init()
    {
        _CreateInstance();
    }

    //****** 对外提供的接口集合
    //----- UI物体 Get Set
    public T GetObject<T>(bool findFromType = true) where T : UnityEngine.Component
    {
        // An existing view is returned with an as cast, so asking for a different type gives null
        // rather than creating another view.
        if (mViewBase != null)
        {
            return mViewBase as T;
        }
        // Creation first tries the generic type and then falls back to nType and nTypePath.
        if (findFromType)
        {
            mViewBase = UIManager.instance.CreateUIView<T>(this.gameObject);
            if (mViewBase != null)
            {
                return mViewBase as T;
            }
        }
        mViewBase = UIManager.instance.CreateUIView(nType, gameObject, nTypePath);

        if (mViewBase != null)
        {
            return mViewBase as T;
        }

        JZLog.LogError("未继承UIViewBase类——请继承:" + nTypePath);
        return null;
    }
    public void SetDataEx(object ob)
    {
        mDataEx = ob;
        if (mViewBase != null)
        {
            mViewBase.SetDataEx(mDataEx);
        }
    }

    //****** 对外提供的接口集合 END

    UIViewBase _CreateInstance()
    {
        if (mViewBase != null)
        {
            return mViewBase;
        }
        // Exceptions during creation are logged and leave mViewBase null, so the caller gets null
        // back.
        try
        {
            mViewBase = UIManager.instance.CreateUIView(nType, gameObject, nTypePath);
            // Data stored by SetDataEx before the view existed reaches the new view here.
            if (null != mViewBase)
                mViewBase.SetDataEx(mDataEx);
        }
        catch (Exception e)
        {
            JZLog.Log(e);
        }

        if (mViewBase != null)
        {
            return mViewBase;
        }

        JZLog.LogError("未继承UIViewBase类——请继承");
        return mViewBase;
    }
}
