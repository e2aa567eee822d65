/*
 * Abstract base that shows one or several targets from a fixed Targets array, with subclasses
 * defining how to name, activate, deactivate and test a target. Selecting by index or name either
 * keeps a single target active or, for a non-default behavior, activates every target up to the
 * chosen index. position is both the selected index and the IEnumerator cursor, so MoveNext and
 * Reset change what OnEnable reselects. Filter, Even and Odd apply caller or parity rules, and
 * ForEach visits each target.
 */
using UnityEngine;
using System.Collections;

public abstract class Group<T> : MonoBehaviour, IEnumerator {

    public T[] Targets;
    public GroupBehavior behavior;
    public T current;

    public abstract string Name(T target);
    public abstract void Activate(T target);
    public abstract void Deactivate(T target);
    public abstract bool isActive(T target);

    /// <summary>
    /// -1 means nothing is selected; OnEnable passes it to SetCurrent, which in single mode
    /// deactivates every target.
    /// </summary>
    public int position = -1;

    object IEnumerator.Current
    {
        get
        {
            return Targets[position];
        }
    }

    public T this[int index]
    {
        get
        {
            // A null or empty array yields default(T); when targets exist, an out-of-range index
            // throws.
            if (Targets != null && Targets.Length > 0)
            {
                return Targets[index];
            }
            return default(T);
        }
    }

    public T this[string name]
    {
        get
        {
            foreach (T target in Targets)
            {
                if (name.CompareTo(Name(target)) == 0)
                {
                    return target;
                }
            }
            return default(T);
        }
    }

    public int IndexOf(string name)
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            if (name.CompareTo(Name(Targets[i])) == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the first target that reports active, which need not be current.
    /// </summary>
    public T Active
    {
        get
        {
            foreach (T target in Targets)
            {
                if (isActive(target))
                {
                    return target;
                }
            }
            return default(T);
        }
    }

    public void SetCurrent(int index)
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            // The default behavior activates only i == index; any other value activates 0 through
            // index. Example with 5 targets and index 2: cumulative mode shows 0, 1, 2 and hides
            // 3, 4, and both modes end with current = Targets[2] and position = 2.
            if (behavior == default(GroupBehavior) ? index == i : i <= index)
            {
                Activate(Targets[i]);
                current = Targets[i];
                position = i;
            }
            else
            {
                Deactivate(Targets[i]);
            }
        }
    }

    public void SetCurrent(string name)
    {
        // Single mode matches names directly, so every target with that name is activated and the
        // last one becomes current. Cumulative mode converts the name to an index, and an unknown
        // name gives -1, which hides all.
        if (behavior == default(GroupBehavior))
        {
            for (int i = 0; i < Targets.Length; i++)
            {
                if (name.CompareTo(Name(Targets[i])) == 0)
                {
                    Activate(Targets[i]);
                    current = Targets[i];
                    position = i;
                }
                else
                {
                    Deactivate(Targets[i]);
                }
            }
        }
        else
        {
            SetCurrent(IndexOf(name));
        }
    }

    void OnEnable()
    {
        SetCurrent(position);
    }

    public void ShowNone()
    {
        foreach (T target in Targets)
        {
            Deactivate(target);
        }
    }

    public bool MoveNext()
    {
        // Advances the shared position, so enumerating also moves the selection index.
        position++;
        return position < Targets.Length;
    }

    public void Reset()
    {
        position = -1;
    }

    public void ForEach(CustomIterator iter)
    {
        if (iter == null)
        {
            return;
        }
        for (int i = 0; i < Targets.Length; i++)
        {
            iter(i, Targets[i]);
        }
    }

    public void Filter(CustomFilter filter)
    {
        if (filter == null)
        {
            return;
        }
        for (int i = 0; i < Targets.Length; i++)
        {
            if (filter(i, Targets[i]))
            {
                Activate(Targets[i]);
            }
            else
            {
                Deactivate(Targets[i]);
            }
        }
    }

    public void Even()
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            if (i % 2 == 0)
            {
                Activate(Targets[i]);
            }
            else
            {
                Deactivate(Targets[i]);
            }
        }
    }

    public void Odd()
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            if (i % 2 == 1)
            {
                Activate(Targets[i]);
            }
            else
            {
                Deactivate(Targets[i]);
            }
        }
    }

    void Start()
    {
    }

    public delegate bool CustomFilter(int index, T obj);
    public delegate void CustomIterator(int index, T obj);
}
