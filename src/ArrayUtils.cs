/*
 * Static helpers that filter, search and iterate plain arrays with predicates and actions, in the
 * style of the List<T> methods. Each helper takes the array by ref, but only RemoveAll assigns to
 * it. A null or empty array counts as having no elements: RemoveAll and ForEach do nothing, the
 * index searches return -1, Find returns default and FindAll returns an empty array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//数组工具类
public class ArrayUtils
{
    /// <summary>
    /// 删除所有满足match的元素
    /// </summary>
    public static void RemoveAll<T>(ref T[] mArray, Predicate<T> match)
    {
        // A null array stays null here; no empty array is allocated for it.
        if (null == mArray || mArray.Length == 0)
        {
            return;
        }

        // The first pass counts the survivors, and the second pass calls match again. So match
        // must give the same answer for an element both times. The index < newLength guard keeps
        // the copy in bounds, and fewer survivors would leave default values at the end.
        int newLength = mArray.Length;
        for (int i = mArray.Length - 1; i >= 0; i--)
        {
            if (match(mArray[i]))
            {
                newLength--;
            }
        }
        // When nothing matches, the caller keeps the very same array instance and nothing is
        // allocated.
        if (mArray.Length == newLength)
        {
            return;
        }
        T[] newArray = new T[newLength];
        int index = 0;
        for (int i = 0; i < mArray.Length && index < newLength; i++)
        {
            if (!match(mArray[i]))
            {
                // Survivors keep their original order. For example, removing the even numbers from
                // {1,2,3,4} gives newLength 2 and the array {1,3}.
                newArray[index++] = mArray[i];
            }
        }
        // Only the caller's variable is redirected; any other reference to the old array still
        // sees every element.
        mArray = newArray;
    }

    /// <summary>
    /// 循环每个值
    /// </summary>
    public static void ForEach<T>(ref T[] mArray, Action<T> action)
    {
        if (null == mArray || mArray.Length == 0)
        {
            return;
        }

        int length = mArray.Length;
        for (int i = 0; i < length; i++)
        {
            action(mArray[i]);
        }
    }

    /// <summary>
    /// 循环每个值
    /// </summary>
    public static void ForEach<T>(ref T[] mArray, Action<T, int> action)
    {
        if (null == mArray || mArray.Length == 0)
        {
            return;
        }

        int length = mArray.Length;
        for (int i = 0; i < length; i++)
        {
            // The second argument is the element's position, running from 0 to Length-1.
            action(mArray[i], i);
        }
    }

    /// <summary>
    /// 查找 第一个满足match的元素 
    /// </summary>
    /// <returns>第一个满足条件的元素的下标（若没有，返回-1）</returns>
    public static int FindIndex<T>(ref T[] mArray, Predicate<T> match)
    {
        return FindIndex(ref mArray, 0, -1, match);
    }

    /// <summary>
    ///  查找 第一个满足match的元素 
    /// </summary>
    /// <param name="startIndex">开始查找的下标</param>
    /// <returns>第一个满足条件的元素的下标（若没有，返回-1）</returns>
    public static int FindIndex<T>(ref T[] mArray, int startIndex, Predicate<T> match)
    {
        return FindIndex(ref mArray, startIndex, -1, match);
    }

    /// <summary>
    /// 查找 第一个满足match的元素 
    /// </summary>
    /// <param name="count">查找的个数（-1表示数组大小）</param>
    /// <returns>第一个满足条件的元素的下标（若没有，返回-1）</returns>
    public static int FindIndex<T>(ref T[] mArray, int startIndex, int count, Predicate<T> match)
    {
        if (null == mArray || mArray.Length == 0)
        {
            return -1;
        }

        int length = mArray.Length;

        // A negative count means searching to the end. For example, startIndex 2 and count 3 on a
        // 10-element array check indices 2, 3 and 4. A count of 20 stops at index 9 because of the
        // length bound.
        count = count >= 0 ? count : length;

        for (int i = startIndex; i < length && i < startIndex + count; i++)
        {
            if (match(mArray[i]))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// 从后往前查找 第一个满足match的元素 
    /// </summary>
    /// <returns>第一个满足条件的元素的下标（若没有，返回-1）</returns>
    public static int FindLast<T>(ref T[] mArray, Predicate<T> match)
    {
        // This passes count -1, which FindLastIndex turns into 0, so the scan runs from the last
        // element down to index 0.
        return FindLastIndex(ref mArray, 0, -1, match);
    }

    /// <summary>
    ///  从后往前查找 第一个满足match的元素 
    /// </summary>
    /// <param name="startIndex">开始查找的下标</param>
    /// <returns>第一个满足条件的元素的下标（若没有，返回-1）</returns>
    public static int FindLastIndex<T>(ref T[] mArray, int startIndex, Predicate<T> match)
    {
        return FindLastIndex(ref mArray, startIndex, -1, match);
    }

    /// <summary>
    /// 从后往前查找 第一个满足match的元素 
    /// </summary>
    /// <param name="count">查找的个数（-1表示最大）</param>
    /// <returns>第一个满足条件的元素的下标（若没有，返回-1）</returns>
    public static int FindLastIndex<T>(ref T[] mArray, int startIndex, int count, Predicate<T> match)
    {
        if (null == mArray || mArray.Length == 0)
        {
            return -1;
        }

        int length = mArray.Length;

        // A negative count becomes 0, and the loop's lower bound is startIndex + count, inclusive.
        // For example, with length 8, startIndex 2 and count 3, the scan checks 7, 6 and 5.
        count = count >= 0 ? count : 0;

        for (int i = length - 1; i >= 0 && i >= startIndex + count; i--)
        {
            if (match(mArray[i]))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// 获取所有满足条件的元素 
    /// </summary>
    /// <returns>满足条件的元素的数组</returns>
    public static T[] FindAll<T>(ref T[] mArray, Predicate<T> match)
    {
        // The result is always a new array, and it is empty rather than null when nothing matches.
        List<T> list = new List<T>();

        if (null == mArray || mArray.Length == 0)
        {
            return list.ToArray();
        }

        T t = default(T);
        int length = mArray.Length;
        for (int i = 0; i < length; i++)
        {
            t = mArray[i];
            if (match(t))
            {
                list.Add(t);
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// 查找 第一个满足match的元素
    /// </summary>
    /// <returns>满足条件的元素（或者为默认值）</returns>
    public static T Find<T>(ref T[] mArray, Predicate<T> match)
    {
        T t = default(T);

        if (null == mArray || mArray.Length == 0)
        {
            return t;
        }

        int length = mArray.Length;
        for (int i = 0; i < length; i++)
        {
            t = mArray[i];

            if (match(t))
            {
                return t;
            }
        }

        // A match whose value equals default(T) cannot be told apart from finding no match.
        t = default(T);
        return t;
    }
}
