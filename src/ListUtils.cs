/*
 * Static helpers that mirror List<T> search, removal and iteration but treat a null or empty list
 * as empty. Searches return -1 or default(T), FindAll returns a new empty list, and removals and
 * loops do nothing. Lists are changed in place, and the ref parameters are never reassigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 扩展List的一些方法
/// linq不提供foreach，所以在此补充相关的方法
/// </summary>
public class ListUtils
{
    /// <summary>
    /// Scans from the end, removes only the last matching element, then stops.
    /// </summary>
    public static void Remove<T>(ref List<T> mList, Predicate<T> match)
    {
        if (mList == null || mList.Count == 0)
        {
            return;
        }
        int len = mList.Count;
        for (int i = len - 1; i >= 0; i--)
        {
            if (match(mList[i]))
            {
                mList.RemoveAt(i);
                break;
            }
        }
    }

    public static void RemoveAll<T>(ref List<T> mList, Predicate<T> match)
    {
        if (mList == null || mList.Count == 0)
        {
            return;
        }
        int len = mList.Count;
        // Iterating backwards keeps the unvisited indexes valid as elements are removed.
        for (int i = len - 1; i >= 0; i--)
        {
            if (match(mList[i]))
            {
                mList.RemoveAt(i);
            }
        }
    }

    public static void ForEach<T>(ref List<T> mList, Action<T> action)
    {
        if (mList == null || mList.Count == 0)
        {
            return;
        }
        // The count is read once before the loop, so elements the action appends are not visited.
        int len = mList.Count;
        for (int i = 0; i < len; i++)
        {
            action(mList[i]);
        }
    }

    public static void ForEach<T>(ref List<T> mList, Action<T, int> action)
    {
        if (mList == null || mList.Count == 0)
        {
            return;
        }
        int len = mList.Count;
        for (int i = 0; i < len; i++)
        {
            action(mList[i], i);
        }
    }


    public static int FindIndex<T>(ref List<T> mList, Predicate<T> match)
    {
        if (mList == null || mList.Count == 0)
        {
            return -1;
        }
        // A count of -1 means the search runs to the end of the list.
        return FindIndex(ref mList, 0, -1, match);
    }

    public static int FindIndex<T>(ref List<T> mList, int startIndex, Predicate<T> match)
    {
        if (mList == null || mList.Count == 0)
        {
            return -1;
        }
        return FindIndex(ref mList, startIndex, -1, match);
    }

    public static int FindIndex<T>(ref List<T> mList, int startIndex, int count, Predicate<T> match)
    {
        if (mList == null || mList.Count == 0)
        {
            return -1;
        }
        int len = mList.Count;
        // A negative count means the rest of the list. With 5 elements, startIndex 2 and count 2,
        // the loop checks indexes 2 and 3.
        count = count >= 0 ? count : len;

        for (int i = startIndex; (i < len && (i < (startIndex + count))); i++)
        {
            if (match(mList[i]))
            {
                return i;
            }
        }
        return -1;
    }

    public static int FindLast<T>(ref List<T> mList, Predicate<T> match)
    {
        if (mList == null || mList.Count == 0)
        {
            return -1;
        }
        // startIndex 0 with count -1 sets the lower bound to 0, so the whole list is searched from
        // the end.
        return FindLastIndex<T>(ref mList, 0, -1, match);
    }

    public static int FindLastIndex<T>(ref List<T> mList, int startIndex, Predicate<T> match)
    {
        if (mList == null || mList.Count == 0)
        {
            return -1;
        }
        return FindLastIndex<T>(ref mList, startIndex, -1, match);
    }

    public static int FindLastIndex<T>(ref List<T> mList, int startIndex, int count, Predicate<T> match)
    {
        if (mList == null || mList.Count == 0)
        {
            return -1;
        }
        int len = mList.Count;
        //对count的值做判断
        count = count >= 0 ? count : 0;

        // Searches backwards from the last element down to index startIndex + count, with a
        // negative count taken as 0. With 5 elements, startIndex 1 and count 2, it checks indexes
        // 4 and 3.
        for (int i = len - 1; i >= 0 && i >= (startIndex + count); i--)
        {
            if (match(mList[i]))
            {
                return i;
            }
        }
        return -1;
    }

    public static List<T> FindAll<T>(ref List<T> mList, Predicate<T> match)
    {
        List<T> findList = new List<T>();
        if (mList == null || mList.Count == 0)
        {
            return findList;
        }
        T val = default(T);
        int len = mList.Count;
        int j;
        for (j = 0; j < len; j = j + 1)
        {
            val = mList[j];
            if (match(val))
            {
                findList.Add(val);
            }
        }
        return findList;
    }


    /// <summary>
    /// Returns the first match, or default(T) when there is none; that result cannot be told apart
    /// from a stored default value.
    /// </summary>
    public static T Find<T>(ref List<T> mList, Predicate<T> match)
    {
        T val = default(T);

        if (mList == null || mList.Count == 0)
        {
            return val;
        }
        int len = mList.Count;
        int i;
        for (i = 0; i < len; i = i + 1)
        {
            val = mList[i];
            if (match(val))
            {
                return val;
            }
        }
        val = default(T);
        return val;
    }

}
