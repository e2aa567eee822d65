using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps list rows that scrolled away so new rows reuse them instead of being created.
/// </summary>
public class RecycleBin : MonoBehaviour
{
    readonly Dictionary<string, Stack<GameObject>> mUnused = new Dictionary<string, Stack<GameObject>>();

    /// <summary>
    /// A row of that prefab, reused when one is waiting, placed under parent.
    /// </summary>
    public T Get<T>(GameObject prefab, Vector3 localPosition, Quaternion localRotation, Transform parent) where T : Component
    {
        GameObject go = null;
        Stack<GameObject> stack;
        if (prefab != null && mUnused.TryGetValue(prefab.name, out stack))
        {
            while (stack.Count > 0 && go == null)
            {
                go = stack.Pop();
            }
        }
        if (go == null)
        {
            if (prefab == null)
            {
                return null;
            }
            go = Instantiate(prefab) as GameObject;
            go.name = prefab.name;
        }
        Transform t = go.transform;
        t.parent = parent;
        t.localPosition = localPosition;
        t.localRotation = localRotation;
        t.localScale = prefab != null ? prefab.transform.localScale : Vector3.one;
        NGUITools.SetActive(go, true);
        return go.GetComponent<T>();
    }

    /// <summary>
    /// Takes a row back, hidden under the bin.
    /// </summary>
    public void Put(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        NGUITools.SetActive(go, false);
        go.transform.parent = transform;
        Stack<GameObject> stack;
        if (!mUnused.TryGetValue(go.name, out stack))
        {
            stack = new Stack<GameObject>();
            mUnused.Add(go.name, stack);
        }
        stack.Push(go);
    }
}
