/*
 * Lets a UI node map find the parts of its window by name: GetRefrence<T>(key) looks through the
 * descendants of this object (breadth first, inactive ones included) for the first one named key
 * and returns its GameObject, its Transform, or its component T; null when there is none.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRefrence : MonoBehaviour
{
    public T GetRefrence<T>(string key) where T : Object
    {
        Transform found = FindDescendant(transform, key);
        if (found == null)
        {
            Debuger.LogWarning("UIRefrence: " + name + " has no part " + key);
            return null;
        }
        if (typeof(T) == typeof(GameObject))
        {
            return found.gameObject as T;
        }
        if (typeof(T) == typeof(Transform))
        {
            return found as T;
        }
        return found.GetComponent<T>();
    }

    private static Transform FindDescendant(Transform root, string key)
    {
        Queue<Transform> open = new Queue<Transform>();
        open.Enqueue(root);
        while (open.Count > 0)
        {
            Transform t = open.Dequeue();
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.name == key)
                {
                    return child;
                }
                open.Enqueue(child);
            }
        }
        return null;
    }
}
