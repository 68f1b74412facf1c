/*
 * Static helpers for finding components on child objects, fetching prefabs, attaching child
 * transforms and switching input on the UICamera. The range overloads of GetChildrenByName build
 * names from a prefix plus an index. They forward to the name-list overloads, which call
 * GetChildByName on direct children, or search all descendants when deep is set. The name-list
 * overloads and the non-reversed ranges return one slot per name, null where nothing matched, so
 * indices line up with the names. UIViewBase uses SetUICameraTouchEnable to block input while a
 * view appears.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class UIUtil
{
    /// <summary>
    /// Example: prefix "Item" with range 1 to 3 looks up Item1, Item2 and Item3. A reversed range
    /// returns null rather than an empty list, and equal bounds give one name.
    /// </summary>
    public static List<T> GetChildrenByName<T>(GameObject go, string prefix, int minIndex, int maxIndex) where T : Component
    {
        if(minIndex > maxIndex)
        {
            JZLog.LogError("[UIUtil - GetChildrenByName] minIndex is upper than maxIndex.");
            return null;
        }

        string[] names = new string[maxIndex - minIndex + 1];
        for(int i=minIndex; i <= maxIndex; ++i)
        {
            names[i - minIndex] = prefix + i;
        }

        return GetChildrenByName<T>(go, names);
    }

    /// <summary>
    /// Same as the overload above, but it passes deep on so that descendants at any depth can
    /// match.
    /// </summary>
    public static List<T> GetChildrenByName<T>(GameObject go, string prefix, int minIndex, int maxIndex, bool deep) where T : Component
    {
        if (minIndex > maxIndex)
        {
            JZLog.LogError("[UIUtil - GetChildrenByName] minIndex is upper than maxIndex.");
            return null;
        }

        string[] names = new string[maxIndex - minIndex + 1];
        for (int i = minIndex; i <= maxIndex; ++i)
        {
            names[i - minIndex] = prefix + i;
        }

        return GetChildrenByName<T>(go, deep, names);
    }
    /// <summary>
    /// Each name adds exactly one entry, null when it is missing, so the list length equals
    /// names.Length.
    /// </summary>
    public static List<T> GetChildrenByName<T>(GameObject go, params string[] names) where T : Component
    {
        List<T> result = new List<T>();
        for (int i = 0; i < names.Length; ++i)
        {
            result.Add(GetChildByName<T>(go, names[i]));
        }
        return result;
    }

    public static List<T> GetChildrenByName<T>(GameObject go, bool deep, params string[] names) where T : Component
    {
        if (deep == false)
        {
            return GetChildrenByName<T>(go, names);
        }

        List<T> result = new List<T>();
        
        // Inactive objects are included. The array also holds go's own component, so go itself can
        // match a name.
        T[] com = go.GetComponentsInChildren<T>(true);

        for (int i = 0; i < names.Length; ++i)
        {
			if(com != null)
			{
				// Array.Find returns the first component in the array whose object has the name,
				// or null.
				result.Add(Array.Find<T>(com, delegate(T c){
					if(c.gameObject.name == names[i])
					{
						return true;
					}

					return false;
				}));
			}
			else
			{
				result.Add(null);
			}
        }
        return result;
    }

    /// <summary>
    /// Searches direct children only. A child with the right name but without T is skipped, and
    /// later children with the same name are still tried.
    /// </summary>
    public static T GetChildByName<T>(GameObject go, string name) where T : Component
    {
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.name == name)
            {
                T temp = child.GetComponent<T>();
                if (temp != null)
                {
                    return temp;
                }
            }
        }

        return null;
    }

    public static T GetChildByName<T>(GameObject go, string name, bool deep) where T : Component
    {
        if (deep == false)
        {
            return GetChildByName<T>(go, name);
        }

        // With deep set, inactive descendants and go itself are searched as well.
        T[] cs = go.GetComponentsInChildren<T>(true);
        return GetComponentByName<T>(cs, name);
    }

    public static T GetComponentByName<T>(T[] cs, string name) where T : Component
    {
		if (cs != null) {
			return Array.Find<T> (cs,
				delegate(T c) {
					return (c.gameObject.name == name);
				});
		} else {
			return null;
		}
    }

    /// <summary>
    /// Extension method: reparents child and resets its local position, rotation and scale, so it
    /// sits at the parent's origin at unit scale.
    /// </summary>
    public static void AddChild(this Transform parent, Transform child)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }

    /// <summary>
    /// Logs and returns null for an unknown name. Otherwise it returns the prefab's own T, added to
    /// the prefab if missing, not a component on an instance.
    /// </summary>
    public static T GetPrefab<T>(string prefabName) where T : UnityEngine.MonoBehaviour
    {
        GameObject pre = Pool.GetPrefab(prefabName) as GameObject;
        if (null == pre)
        {
            JZLog.LogError(" 不存在该预制体：" + prefabName);
            return null;
        }
        return GetComponent<T>(pre);
    }

    /// <summary>
    /// Get-or-add: null for a null go, otherwise the existing T or a newly added one.
    /// </summary>
    public static T GetComponent<T>(GameObject go) where T : UnityEngine.MonoBehaviour
    {
        if (null == go) return null;
        T t = go.GetComponent<T>();
        if (null == t)
        {
            t = go.AddComponent<T>();
        }
        return t;
    }

    /// <summary>
    /// Function 名称：FindFromChild
    /// </summary>    
    public static T FindFromChild<T>(GameObject mParent, string szPath) where T : UnityEngine.Object
    {
        return FindFromChild<T>(mParent, szPath, true);
    }
    /// <summary>
    /// Function 名称：FindFromChild
    /// </summary>  
    public static T FindFromChild<T>(GameObject mParent, string szPath, bool bLog) where T : UnityEngine.Object
    {
        T ret = null;
        if (mParent == null || string.IsNullOrEmpty(szPath))
        {
            if (bLog)
            {
                JZLog.Log("FindFromChild : Error Argument ");
            }
            return ret;
        }
        // szPath is a slash-separated path relative to mParent, resolved by Transform.Find.
        Transform t = mParent.transform.Find(szPath);
        if (t == null || t.gameObject == null)
        {
            if (bLog)
            {
                Debug.LogError("FindFromChild : Error for find " + mParent.name + "/" + szPath);
            }
            return ret;
        }
        // GameObject is not a component, so it is returned directly; any other T is looked up by
        // its type.
        if ((typeof(T)).ToString() == (typeof(GameObject)).ToString())
        {
            return t.gameObject as T;
        }
        // Looked up by runtime type. A path that exists but lacks the component returns null,
        // logged when bLog is set.
        ret = t.gameObject.GetComponent(typeof(T)) as T;
        if (ret == null)
        {
            if (bLog)
            {
                Debug.LogError("FindFromChild Not Find " + mParent.name + "/" + szPath + " " + (typeof(T)).ToString());
            }
        }

        return ret;
    }

    /// <summary>
    /// Function 名称：GetUICamera
    /// 作用：获得UiCamera
    /// </summary> 
    public static UICamera GetUICamera()
    {
        // Returns the UICamera of the first camera in Camera.allCameras that has one. Disabling
        // the UICamera component below leaves its Camera enabled, so the same UICamera is found
        // again to re-enable it.
        if (null == Camera.allCameras)
        {
            return null;
        }

        for (int m = 0; m < Camera.allCameras.Length; m++)
        {
            UICamera camera = Camera.allCameras[m].GetComponent<UICamera>();
            if (null == camera)
            {
                continue;
            }

            return camera;
        }
        return null;
    }

    /// <summary>
    /// Function 名称：SetUICameraTouchEnable
    /// 作用：设置UiCamera是否响应输入
    /// </summary> 
    public static void SetUICameraTouchEnable(bool isEnable, bool autoConcel = true)
    {
        UICamera ncam = GetUICamera();
        if (null == ncam)
        {
            return;
        }
        // All four input sources and the component are switched together, so a disabled UICamera
        // takes no input of any kind.
        ncam.useKeyboard = isEnable;
        ncam.useTouch = isEnable;
        ncam.useMouse = isEnable;
        ncam.useController = isEnable;
        ncam.enabled = isEnable;
        // With autoConcel, which defaults to true, the new state is also broadcast as
        // UI_CAMERA_TOUCN_ENABLE with isEnable as its only argument.
        if (autoConcel)
            PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "UI_CAMERA_TOUCN_ENABLE", new object[] { isEnable });
    }
}
