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

        static bool IsSerializable(Type t)
        {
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
