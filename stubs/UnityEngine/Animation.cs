// Stand-in for UnityEngine: AnimationCurve (real evaluation) and the legacy Animation component, whose states advance in time; no pose is applied, only Sample writes the clips' curves into the float fields they drive.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;
        private float m_InTangent;
        private float m_OutTangent;

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
        public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
        public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
        public int tangentMode { get; set; }
    }

    [Serializable]
    public sealed class AnimationCurve
    {
        private List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve() { }

        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set { m_Keys = new List<Keyframe>(value ?? new Keyframe[0]); Sort(); }
        }

        public int length { get { return m_Keys.Count; } }
        public Keyframe this[int index] { get { return m_Keys[index]; } }

        private void Sort() { m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }

        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (n == 1) return m_Keys[0].value;
            float start = m_Keys[0].time, end = m_Keys[n - 1].time, span = end - start;
            if (time < start) time = Wrap(time, start, span, preWrapMode);
            else if (time > end) time = Wrap(time, start, span, postWrapMode);
            if (time <= start) return m_Keys[0].value;
            if (time >= end) return m_Keys[n - 1].value;
            int i = 0;
            while (i < n - 2 && time > m_Keys[i + 1].time) i++;
            Keyframe a = m_Keys[i], b = m_Keys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float t = (time - a.time) / dt;
            float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return a.value;
            float t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * m1;
        }

        private static float Wrap(float time, float start, float span, WrapMode mode)
        {
            if (span <= 0f) return start;
            switch (mode)
            {
                case WrapMode.Loop: return start + Mathf.Repeat(time - start, span);
                case WrapMode.PingPong: return start + Mathf.PingPong(time - start, span);
            }
            return time;
        }
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = string.Empty;
        public float time { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public string stringParameter { get; set; } = string.Empty;
        public Object objectReferenceParameter { get; set; }
        public SendMessageOptions messageOptions { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        private float m_Length;
        private List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public Bounds localBounds { get; set; }

        public void AddEvent(AnimationEvent evt)
        {
            if (evt == null) return;
            m_Events.Add(evt);
            m_Events.Sort((a, b) => a.time.CompareTo(b.time));
        }

        internal List<AnimationEvent> Events { get { return m_Events; } }

        // What each curve drives: the object at a path below the animated one, a script type, a field.
        internal sealed class Binding
        {
            public string Path;
            public Type Type;
            public string Property;
            public AnimationCurve Curve;
            public System.Reflection.FieldInfo Field;   // the float field of Type named Property, or null
        }

        private List<Binding> m_Bindings = new List<Binding>();

        internal List<Binding> Bindings { get { return m_Bindings; } }

        internal override void OnCloned() { m_Events = new List<AnimationEvent>(m_Events); m_Bindings = new List<Binding>(m_Bindings); }

        public float length { get { return m_Length; } }
        public WrapMode wrapMode { get; set; }

        // The length of a clip is the end of its curves.
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            m_Bindings.RemoveAll(b => b.Path == relativePath && b.Type == type && b.Property == propertyName);
            if (curve != null)
            {
                System.Reflection.FieldInfo field = type.GetField(propertyName);
                m_Bindings.Add(new Binding { Path = relativePath, Type = type, Property = propertyName, Curve = curve,
                    Field = field != null && field.FieldType == typeof(float) ? field : null });
            }
            if (curve != null && curve.length > 0) m_Length = Mathf.Max(m_Length, curve[curve.length - 1].time);
        }
    }

    public class TrackedReference
    {
        public static implicit operator bool(TrackedReference exists) { return exists != null; }
    }

    public sealed class AnimationState : TrackedReference
    {
        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
            wrapMode = clip.wrapMode;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal AnimationState Copy()
        {
            return (AnimationState)MemberwiseClone();
        }
    }

    public sealed class Animation : Behaviour, IEnumerable, ITicking
    {
        private List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_States) if (s.name == name) return s;
                return null;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States) if (s.enabled) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if ((object)clip == null) return;
            RemoveClip(newName);
            AnimationState s = new AnimationState(newName, clip);
            if (s.wrapMode == WrapMode.Default) s.wrapMode = wrapMode;
            m_States.Add(s);
        }

        public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : s.clip;
        }

        public int GetClipCount() { return m_States.Count; }

        private AnimationState DefaultState()
        {
            if ((object)clip == null) return null;
            foreach (AnimationState s in m_States) if (ReferenceEquals(s.clip, clip)) return s;
            return null;
        }

        public bool Play()
        {
            AnimationState s = DefaultState();
            return s != null && Play(s.name, PlayMode.StopSameLayer);
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in m_States)
            {
                if (ReferenceEquals(s, state)) continue;
                if (mode == PlayMode.StopAll || s.layer == state.layer) { s.enabled = false; s.time = 0f; s.weight = 0f; }
            }
            state.enabled = true;
            state.weight = 1f;
            return true;
        }

        public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = this[animation];
            if (s == null) return;
            s.enabled = true;
            s.weight = targetWeight;
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null) { s.enabled = false; s.time = 0f; }
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_States) s.time = 0f;
        }

        // Writes the value each enabled state's curves have at the state's time into the fields they drive.
        public void Sample()
        {
            foreach (AnimationState s in m_States)
            {
                if (!s.enabled || s.weight <= 0f) continue;
                foreach (AnimationClip.Binding b in s.clip.Bindings)
                {
                    if (b.Field == null) continue;
                    Transform t = string.IsNullOrEmpty(b.Path) ? transform : transform.Find(b.Path);
                    Component c = (object)t == null ? null : t.GetComponent(b.Type);
                    if ((object)c != null) b.Field.SetValue(c, b.Curve.Evaluate(s.time));
                }
            }
        }

        public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

        void ITicking.Tick(float deltaTime)
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            foreach (AnimationState s in m_States)
            {
                if (!s.enabled) continue;
                float from = s.time;
                s.time += deltaTime * s.speed;
                FireEvents(s, from, s.time);
                WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                if ((mode == WrapMode.Default || mode == WrapMode.Once) && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f))
                {
                    s.enabled = false;
                    s.time = 0f;
                }
                else if (mode == WrapMode.ClampForever)
                {
                    s.time = Mathf.Clamp(s.time, 0f, s.length);
                }
            }
        }

        // Sends the clip's events whose time was passed in this step, as the engine does.
        private void FireEvents(AnimationState s, float from, float to)
        {
            if (s.clip.Events.Count == 0 || to == from) return;
            float len = s.length;
            foreach (AnimationEvent e in s.clip.Events.ToArray())
            {
                bool passed;
                if (to > from)
                    passed = len > 0f && to - from >= len ? true : InWindow(e.time, from, to, len);
                else
                    passed = InWindow(e.time, to, from, len);
                if (!passed) continue;
                gameObject.SendMessage(e.functionName, e, e.messageOptions);
            }
        }

        private static bool InWindow(float t, float lo, float hi, float len)
        {
            if (len > 0f && (lo >= len || lo < 0f))
            {
                float shift = Mathf.Floor(lo / len) * len;
                lo -= shift;
                hi -= shift;
                return (t > lo && t <= hi) || (hi > len && t + len > lo && t + len <= hi);
            }
            return t > lo && t <= hi || (lo == 0f && t == 0f);
        }

        internal override void OnCloned()
        {
            List<AnimationState> states = new List<AnimationState>();
            foreach (AnimationState s in m_States) states.Add(s.Copy());
            m_States = states;
        }
    }
}
