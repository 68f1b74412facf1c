// Stand-in for the NGUI plugin: BetterList, NGUI's list with a public size (UIToggle.list).
using System.Collections.Generic;

public class BetterList<T>
{
    private readonly List<T> mList = new List<T>();

    public int size { get { return mList.Count; } }

    public T this[int i] { get { return mList[i]; } set { mList[i] = value; } }

    public void Add(T item) { mList.Add(item); }

    public bool Remove(T item) { return mList.Remove(item); }

    public bool Contains(T item) { return mList.Contains(item); }
}
