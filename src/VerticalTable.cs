using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stacks its active children top to bottom in sibling order, each below the last by its widget
/// height plus padding (the chat message list).
/// </summary>
public class VerticalTable : MonoBehaviour
{
    public float padding = 0f;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    public void Reposition()
    {
        float y = 0f;
        List<Transform> children = GetChildList();
        for (int i = 0; i < children.Count; i++)
        {
            Transform child = children[i];
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(child);
            Vector3 pos = child.localPosition;
            child.localPosition = new Vector3(pos.x, -y - bounds.max.y, pos.z);
            y += bounds.size.y + padding;
        }
    }
}
