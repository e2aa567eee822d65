// Stand-in for NGUI 2.x: helper statics (NGUITools, NGUIMath, NGUIDebug) and BetterList<T>.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class NGUITools
{
    static bool mVolumeLoaded;
    static float mVolume = 1f;
    static AudioSource mSoundSource;

    /// <summary>Volume of the UI sounds, kept in PlayerPrefs under "Sound".</summary>
    public static float soundVolume
    {
        get
        {
            if (!mVolumeLoaded)
            {
                mVolumeLoaded = true;
                mVolume = PlayerPrefs.GetFloat("Sound", 1f);
            }
            return mVolume;
        }
        set
        {
            mVolumeLoaded = true;
            if (mVolume != value)
            {
                mVolume = value;
                PlayerPrefs.SetFloat("Sound", value);
            }
        }
    }

    public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }

    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        volume *= soundVolume;
        if (clip == null || volume <= 0.01f) return null;

        if (mSoundSource == null)
        {
            GameObject go = new GameObject("NGUI Sound");
            Object.DontDestroyOnLoad(go);
            mSoundSource = go.AddComponent<AudioSource>();
        }
        mSoundSource.pitch = pitch;
        mSoundSource.PlayOneShot(clip, volume);
        return mSoundSource;
    }

    /// <summary>Random integer between min and max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return UnityEngine.Random.Range(min, max + 1);
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static void SetActive(GameObject go, bool active)
    {
        if (go != null) go.SetActive(active);
    }

    public static void SetActiveChildren(GameObject go, bool state)
    {
        if (go == null) return;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i) SetActive(t.GetChild(i).gameObject, state);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null) return;
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
    }

    /// <summary>Destroys the object; a game object is first taken out of its parent.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>Instantiates prefab under parent with an identity local transform and the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>One more than the highest widget depth found under go (0 when there is none).</summary>
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i) depth = Mathf.Max(depth, widgets[i].depth);
        return depth + 1;
    }

    /// <summary>Reads an "RRGGBB" hex colour starting at offset.</summary>
    public static Color ParseColor(string text, int offset)
    {
        int r = (HexDigit(text[offset]) << 4) | HexDigit(text[offset + 1]);
        int g = (HexDigit(text[offset + 2]) << 4) | HexDigit(text[offset + 3]);
        int b = (HexDigit(text[offset + 4]) << 4) | HexDigit(text[offset + 5]);
        const float f = 1f / 255f;
        return new Color(f * r, f * g, f * b);
    }

    internal static int HexDigit(char ch)
    {
        if (ch >= '0' && ch <= '9') return ch - '0';
        if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
        if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
        return 0xF;
    }

    internal static bool IsHexDigit(char ch)
    {
        return (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F');
    }
}

public static class NGUIMath
{
    /// <summary>Bounds of every widget under trans, in trans' own space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }

    /// <summary>Bounds of every widget under child, in root's local space (zero-sized at the origin when there is none).</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

        Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);

        for (int i = 0; i < widgets.Length; ++i)
        {
            UIWidget w = widgets[i];
            Vector2 size = w.relativeSize;
            Vector2 offset = w.pivotOffset;
            float x0 = offset.x * size.x, y0 = offset.y * size.y;
            Transform wt = w.cachedTransform;

            for (int c = 0; c < 4; ++c)
            {
                Vector3 local = new Vector3(x0 + ((c & 1) == 0 ? 0f : size.x), y0 - ((c & 2) == 0 ? 0f : size.y), 0f);
                Vector3 v = root.InverseTransformPoint(wt.TransformPoint(local));
                vMin = Vector3.Min(v, vMin);
                vMax = Vector3.Max(v, vMax);
            }
        }

        Bounds b = new Bounds(vMin, Vector3.zero);
        b.Encapsulate(vMax);
        return b;
    }

    /// <summary>Frame-rate independent approach factor for a spring of the given strength.</summary>
    internal static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        // The closed form stands in for NGUI's step-per-millisecond loop. The two agree closely
        // while strength is small: strength 8 over 0.1 s gives 0.551 here and about 0.552 in NGUI.
        return 1f - Mathf.Exp(-strength * deltaTime);
    }
}

public static class NGUIDebug
{
    /// <summary>
    /// This stub only writes to Unity's console, while NGUI keeps the recent lines and shows them
    /// on screen while playing.
    /// </summary>
    public static void Log(string text) { Debug.Log(text); }
}

/// <summary>Growable array that exposes its element count as a field.</summary>
public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer;
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    void Grow()
    {
        T[] next = new T[buffer == null ? 32 : Math.Max(buffer.Length << 1, 32)];
        if (buffer != null && size > 0) Array.Copy(buffer, next, size);
        buffer = next;
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length) Grow();
        buffer[size++] = item;
    }

    public void Insert(int index, T item)
    {
        if (buffer == null || size == buffer.Length) Grow();
        if (index < 0 || index >= size)
        {
            Add(item);
            return;
        }
        Array.Copy(buffer, index, buffer, index + 1, size - index);
        buffer[index] = item;
        ++size;
    }

    public void RemoveAt(int index)
    {
        if (buffer == null || index < 0 || index >= size) return;
        --size;
        Array.Copy(buffer, index + 1, buffer, index, size - index);
        buffer[size] = default(T);
    }

    public bool Remove(T item)
    {
        if (buffer == null) return false;
        EqualityComparer<T> comp = EqualityComparer<T>.Default;
        for (int i = 0; i < size; ++i)
        {
            if (comp.Equals(buffer[i], item))
            {
                RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    public void Clear()
    {
        if (buffer != null) Array.Clear(buffer, 0, size);
        size = 0;
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; ++i) yield return buffer[i];
    }

    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
