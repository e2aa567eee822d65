/*
 * Runs timed coroutines and delayed reflective method calls from a clock that the caller drives
 * through Update. Both lists are static, so every caller shares them. Clear drops both lists, and
 * SetPause freezes the clock. Each Update steps every coroutine whose wait has expired, then fires
 * every invoke whose delay has expired.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;
using System;

class CoroutineManager
{
    /// <summary>
    /// Each entry is an object array of the IEnumerator, its remaining wait in seconds, and its
    /// name.
    /// </summary>
    static ArrayList m_Routine = new ArrayList();
    /// <summary>
    /// Each entry is an object array of the target object or Type, the method name, the remaining
    /// delay, and the arguments.
    /// </summary>
    static ArrayList m_Invokes = new ArrayList();
    static bool m_Pause = false;
    public static void Clear()
    {
        m_Routine.Clear();
        m_Invokes.Clear();
    }

    static float beforeFrameTime = 0;
    public static void Init(float realtime)
    {
        beforeFrameTime = realtime;
    }

    public static void SetPause(bool pause)
    {
        m_Pause = pause;
    }

    public static void Invoke(object obj, string fun, float time, params object[] args)
    {
        m_Invokes.Add(new object[] { obj, fun, time, args });
    }

    public static void Invoke(Type obj, string fun, float time, params object[] args)
    {
        m_Invokes.Add(new object[] { obj, fun, time, args });
    }

    /// <summary>
    /// Matches the target by reference and the method name, and removes only the first match.
    /// </summary>
    public static void RemoveInvoke(object obj, string fun)
    {
        for (int i = 0; i < m_Invokes.Count; ++i)
        {
            object[] data = (object[])m_Invokes[i];
            if (data[0] == obj && (string)data[1] == fun)
            {
                m_Invokes.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// A new routine starts with zero wait, so its first step runs on the next Update.
    /// </summary>
    public static void StartCoroutine(IEnumerator routine,string name="")
    {
        //数据 IEnumerator 回调时间 调试名
        m_Routine.Add(new object[] { routine, 0.0f,name });
    }

    /// <summary>
    /// Removes only the first routine with this name. Unnamed routines share the name "".
    /// </summary>
    public static void RemoveCoroutine(string name)
    {
        for (int i = 0; i < m_Routine.Count; ++i)
        {
            object[] data = (object[])m_Routine[i];
            if ((string)data[2] == name)
            {
                m_Routine.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Time comes from the caller's clock; a paused call skips the delta and moves beforeFrameTime,
    /// so the paused span is not counted after resuming.
    /// </summary>
    public static void Update(float realtime)
    {
        if (m_Pause)
        {
            beforeFrameTime = realtime;
            return ;
        }

        // For example, calls at 10.0 and then 10.25 give a delta of 0.25, which is taken off every
        // wait.
        float deltaTime = realtime - beforeFrameTime;
        beforeFrameTime = realtime;

        int index = 0;
        while (index < m_Routine.Count)
        {
            object[] data = (object[])m_Routine[index];
            float waitTime = (float)data[1];
            waitTime -= deltaTime;
            data[1] = waitTime;
            if (waitTime <= 0)
            {
                IEnumerator routine = data[0] as IEnumerator;
                if (routine.MoveNext())
                {
                    // The yielded value must be a float. It sets the seconds to wait before the
                    // next step.
                    data[1] = (float)routine.Current;
                    ++index;
                }
                else
                {
                    // The index is not advanced, because removal shifts the next entry into this
                    // slot.
                    m_Routine.RemoveAt(index);
                }
            }
            else
            {
                ++index;
            }
        }

        index = 0;
        while (index < m_Invokes.Count)
        {
            object[] data = (object[])m_Invokes[index];
            try
            {
                float waitTime = (float)data[2];
                waitTime -= deltaTime;
                data[2] = waitTime;
                if (waitTime <= 0)
                {
                    object obj = data[0];
                    string name = data[1] as string;
                    if (obj is Type)
                    {
                        // With a Type, the method is invoked with no instance, so it must be
                        // static.
                        MethodInfo method = (obj as Type).GetMethod(name,
                            BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                        method.Invoke(null, (object[])data[3]);
                    }
                    else
                    {
                        MethodInfo method = obj.GetType().GetMethod(name,
                            BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                        method.Invoke(obj, (object[])data[3]);
                    }
                    // The invoked method may add or remove invokes, so the entry is found again
                    // before it is removed. If earlier entries were removed, the index moves back
                    // to keep the scan in place.
                    int at = m_Invokes.IndexOf(data);
                    if (at >= 0)
                    {
                        m_Invokes.RemoveAt(at);
                        if (at < index)
                            index = at;
                    }
                }
                else
                {
                    ++index;
                }
            }
            catch (System.Exception err)
            {
                // Logs the failure under "Type.method" and drops the entry if it is still at the
                // current index, so it does not fire again.
                object obj = data[0];
                string name = data[1] as string;
                string scopeName = obj is Type ? obj.ToString() : obj.GetType().ToString();
                scopeName += "." + name;
                ssLogger.LogErrorFinalDistribution(err + " {Coroutine:" + scopeName + "}");
                if (index < m_Invokes.Count && m_Invokes[index] == data)
                    m_Invokes.RemoveAt(index);
            }
        }
    }
}
