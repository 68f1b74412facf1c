using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid of copies of a template: Reset(maxRows, maxColumns, maxItemCount) keeps
/// min(maxRows * maxColumns, maxItemCount) items, creating missing ones from the template and
/// destroying extra ones, and lays them out row by row from m_InitPosition, m_Spacing apart
/// (with useLastSort the last column sits lastspacing after the one before it). The template is
/// the template field (hidden when it is a child of the box), or the prefab at prefabPath.
/// The synchronous counterpart of PhalanxBoxAsyn.
/// </summary>
public class PhalanxBox : MonoBehaviour
{
    public int maxItemCount;

    public int maxRows;

    public int maxColumns;

    public GameObject template;

    public bool useLastSort = false;

    public int lastspacing = 0;

    public bool temlateIsPrefab = true;

    public string prefabPath = string.Empty;

    public Vector2 m_InitPosition;

    public Vector2 m_Spacing;

    private readonly List<GameObject> _items = new List<GameObject>();

    public List<GameObject> items
    {
        get { return _items; }
    }

    private void Awake()
    {
        _PrepareTemplate();
        _Refresh();
    }

    public void Reset(int maxRows, int maxColumns, int maxItemCount)
    {
        this.maxRows = maxRows;
        this.maxColumns = maxColumns;
        this.maxItemCount = maxItemCount;
        _PrepareTemplate();
        _Refresh();
    }

    public void ResetPosition(Vector2 newInitPos, Vector2 newSpacing)
    {
        m_InitPosition = newInitPos;
        m_Spacing = newSpacing;
        _Layout();
    }

    private void _PrepareTemplate()
    {
        if (template == null && !string.IsNullOrEmpty(prefabPath))
        {
            template = Resources.Load(prefabPath) as GameObject;
        }
        if (template != null && template.transform.parent == transform)
        {
            template.SetActive(false);
        }
    }

    private void _Refresh()
    {
        int count = Mathf.Max(0, Mathf.Min(maxRows * maxColumns, maxItemCount));
        for (int i = _items.Count - 1; i >= count; --i)
        {
            if (_items[i] != null)
            {
                Destroy(_items[i]);
            }
            _items.RemoveAt(i);
        }
        if (template == null)
        {
            if (count > 0)
            {
                Debug.LogError("PhalanxBox " + name + ": no template");
            }
            return;
        }
        while (_items.Count < count)
        {
            GameObject item = Instantiate(template);
            item.name = template.name + _items.Count;
            Transform t = item.transform;
            Vector3 scale = template.transform.localScale;
            t.parent = transform;
            t.localScale = scale;
            t.localRotation = Quaternion.identity;
            item.SetActive(true);
            _items.Add(item);
        }
        _Layout();
    }

    private void _Layout()
    {
        int columns = Mathf.Max(1, maxColumns);
        for (int i = 0; i < _items.Count; i++)
        {
            int r = i / columns;
            int c = i % columns;
            float x = m_InitPosition.x + c * m_Spacing.x;
            if (useLastSort && c == columns - 1 && c > 0)
            {
                x = m_InitPosition.x + (c - 1) * m_Spacing.x + lastspacing;
            }
            _items[i].transform.localPosition = new Vector3(x, m_InitPosition.y + r * m_Spacing.y, 0);
        }
    }
}
