// Stand-in for UnityEngine: the serializer's defaults. When the engine creates a script it fills the
// fields it serializes that are still null: strings become "", arrays and lists empty, and a plain
// [Serializable] class a new instance whose own fields are filled the same way (7 levels at most).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        internal static void FillDefaults(object o, int depth = 0)
        {
            if (o == null || depth > 7) return;
            for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.GetValue(o) != null) continue;
                    Type ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(string)) v = string.Empty;
                    else if (ft.IsArray && ft.GetArrayRank() == 1 && IsSerializable(ft.GetElementType())) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(ft.GetGenericArguments()[0])) v = Activator.CreateInstance(ft);
                    else if (IsPlainClass(ft) && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        v = Activator.CreateInstance(ft, true);
                        FillDefaults(v, depth + 1);
                    }
                    if (v != null) f.SetValue(o, v);
                }
            }
        }

        // Instantiate's copy of a script: the fields the engine serializes, deep (arrays, lists,
        // curves and [Serializable] classes are copied, 7 levels at most), references to objects
        // of the copied hierarchy pointed at their copies; the rest keeps the new script's own.
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = dst.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!IsSerializable(f.FieldType) && !IsSerializableList(f.FieldType)) continue;
                    f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
                }
            }
        }

        static object Copy(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if ((object)o != null)
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            if (type.IsValueType || type == typeof(string)) return v;
            if (type.IsArray)
            {
                Array a = (Array)v;
                Array r = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), type.GetElementType(), map, depth), i);
                return r;
            }
            if (type.IsGenericType)
            {
                System.Collections.IList l = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (object e in (System.Collections.IList)v) l.Add(Copy(e, type.GetGenericArguments()[0], map, depth));
                return l;
            }
            AnimationCurve curve = v as AnimationCurve;
            if (curve != null) return new AnimationCurve { keys = curve.keys, preWrapMode = curve.preWrapMode, postWrapMode = curve.postWrapMode };
            if (depth >= 7) return null;
            object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        static bool IsSerializableList(Type ft)
        {
            return (ft.IsArray && ft.GetArrayRank() == 1 && IsSerializable(ft.GetElementType()))
                || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(ft.GetGenericArguments()[0]));
        }

        static bool IsSerializable(Type t)
        {
            // Unlike Unity, a [Serializable] struct of the game's own does not count as
            // serializable here, so FillDefaults and CopyFields skip fields of that type and
            // Instantiate leaves the copy's own value in them.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine") || IsPlainClass(t);
        }

        static bool IsPlainClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }
    }
}
