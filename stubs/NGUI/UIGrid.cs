// Stand-in for NGUI's UIGrid: lays its active children out in a row at cellWidth steps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Sorting
    {
        None,
        Horizontal,
        Custom
    }

    public delegate void OnReposition();

    public Comparison<Transform> onCustomSort;
    public OnReposition onReposition;
    public Sorting sorting = Sorting.None;
    public float cellWidth = 200f;
    public bool repositionNow;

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
        if (sorting == Sorting.Custom && onCustomSort != null)
        {
            return list.OrderBy(t => t, Comparer<Transform>.Create(onCustomSort)).ToList();
        }
        if (sorting == Sorting.Horizontal)
        {
            return list.OrderBy(t => t.localPosition.x).ToList();
        }
        return list;
    }

    public void AddChild(Transform child)
    {
        child.parent = transform;
    }

    public bool RemoveChild(Transform child)
    {
        if (child.parent != transform)
        {
            return false;
        }
        child.parent = null;
        return true;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].localPosition = new Vector3(i * cellWidth, 0, list[i].localPosition.z);
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
