// Stand-in for NGUI's UIGrid: lays its children out in cells, on Start and whenever repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places children in cellWidth by cellHeight cells from the local origin, maxPerLine to a row or
/// column (one line when zero), skipping inactive children, on Start and when repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    private List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    public virtual void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            Vector3 pos = list[i].localPosition;
            if (arrangement == Arrangement.Horizontal)
            {
                pos.x = cellWidth * cell;
                pos.y = -cellHeight * line;
            }
            else
            {
                pos.x = cellWidth * line;
                pos.y = -cellHeight * cell;
            }
            list[i].localPosition = pos;
        }
    }
}
