/*
 * Pages through the children of its object, one page centred at a time: the active children in
 * order are the pages, and centring page i moves this object so that the page sits at the
 * origin of the parent. Paging wraps round at both ends, and each change is reported through
 * changeTransInfo with the page object and its index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DragPageComponent : MonoBehaviour
{
    public Action<GameObject, int> changeTransInfo;

    public int PageIndex { get; private set; }

    public void SetInitPageIndex(int index)
    {
        MoveTo(index);
    }

    public void SetMoveToLeft()
    {
        MoveTo(PageIndex - 1);
    }

    public void SetMoveToRight()
    {
        MoveTo(PageIndex + 1);
    }

    private void MoveTo(int index)
    {
        List<Transform> pages = Pages();
        if (pages.Count == 0)
        {
            return;
        }
        PageIndex = ((index % pages.Count) + pages.Count) % pages.Count;
        Transform page = pages[PageIndex];
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(-page.localPosition.x, pos.y, pos.z);
        if (changeTransInfo != null)
        {
            changeTransInfo(page.gameObject, PageIndex);
        }
    }

    private List<Transform> Pages()
    {
        List<Transform> pages = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                pages.Add(child);
            }
        }
        return pages;
    }
}
