using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Base of the objects that move on the track (the vehicles): the surface they move on (normal,
/// sea, ice) and the object config a theme track formation gives them, read into the config
/// class the object type uses.
/// </summary>
public abstract class PhysicalObject : DamageableBehavior
{
    public enum HorizontalMoveType
    {
        EHMT_Normal,
        EHMT_Sea,
        EHMT_Ice,
    }

    HorizontalMoveType mHorizontalMoveType = HorizontalMoveType.EHMT_Normal;
    object mObjConfig;

    protected virtual HorizontalMoveType horizontalMoveType
    {
        get { return mHorizontalMoveType; }
    }

    public virtual void SetHorizontalMoveType(HorizontalMoveType _type)
    {
        mHorizontalMoveType = _type;
    }

    /// <summary>
    /// Back on a normal surface.
    /// </summary>
    public void ResetHorizontalMoveType()
    {
        SetHorizontalMoveType(HorizontalMoveType.EHMT_Normal);
    }

    public abstract float GetMaxSpeedZ();

    public abstract Vector3 GetVelocity();

    /// <summary>
    /// Sets the object up from its formation config, or from the default config when the
    /// formation gives none.
    /// </summary>
    public void InitByConfig(byte[] config, byte[] defaultConfig)
    {
        ClearObjConfig();
        byte[] data = (config != null && config.Length > 0) ? config : defaultConfig;
        if (data != null && data.Length > 0)
        {
            InitByConfigImpl(data, 0);
        }
    }

    /// <summary>
    /// Reads the object type's config from data at offset (see RealInit).
    /// </summary>
    protected virtual void InitByConfigImpl(byte[] _data, int _offset)
    {
    }

    protected virtual void ClearObjConfig()
    {
        mObjConfig = null;
    }

    protected T GetConfig<T>() where T : class
    {
        return mObjConfig as T;
    }

    /// <summary>
    /// Reads a config of type T from data, advancing offset: its public fields in declaration
    /// order, little-endian (bool and byte one byte; int, uint, float and enums four; long, ulong
    /// and double eight; a string or array as a four-byte count then its items; a Vector3 as three
    /// floats).
    /// </summary>
    protected void RealInit<T>(byte[] _data, ref int _offset) where T : class, new()
    {
        T config = new T();
        try
        {
            object boxed = config;
            ReadFields(boxed, typeof(T), _data, ref _offset);
        }
        catch (ArgumentException e)
        {
            ssLogger.LogWarning(GetType().Name + " config " + typeof(T).Name + " is short: " + e.Message);
        }
        mObjConfig = config;
    }

    static void ReadFields(object target, Type type, byte[] data, ref int offset)
    {
        FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        Array.Sort(fields, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
        foreach (FieldInfo field in fields)
        {
            if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
            {
                continue;
            }
            field.SetValue(target, ReadValue(field.FieldType, data, ref offset));
        }
    }

    static void Need(byte[] data, int offset, int count)
    {
        if (data == null || offset < 0 || offset + count > data.Length)
        {
            throw new ArgumentException("needs " + count + " bytes at " + offset);
        }
    }

    static object ReadValue(Type type, byte[] data, ref int offset)
    {
        if (type.IsEnum)
        {
            Need(data, offset, 4);
            int value = BitConverter.ToInt32(data, offset);
            offset += 4;
            return Enum.ToObject(type, value);
        }
        if (type == typeof(bool) || type == typeof(byte) || type == typeof(sbyte))
        {
            Need(data, offset, 1);
            byte b = data[offset++];
            if (type == typeof(bool))
            {
                return b != 0;
            }
            return type == typeof(byte) ? (object)b : (object)(sbyte)b;
        }
        if (type == typeof(short) || type == typeof(ushort))
        {
            Need(data, offset, 2);
            object v = type == typeof(short) ? (object)BitConverter.ToInt16(data, offset) : (object)BitConverter.ToUInt16(data, offset);
            offset += 2;
            return v;
        }
        if (type == typeof(int) || type == typeof(uint) || type == typeof(float))
        {
            Need(data, offset, 4);
            object v = type == typeof(int) ? (object)BitConverter.ToInt32(data, offset)
                : type == typeof(uint) ? (object)BitConverter.ToUInt32(data, offset)
                : (object)BitConverter.ToSingle(data, offset);
            offset += 4;
            return v;
        }
        if (type == typeof(long) || type == typeof(ulong) || type == typeof(double))
        {
            Need(data, offset, 8);
            object v = type == typeof(long) ? (object)BitConverter.ToInt64(data, offset)
                : type == typeof(ulong) ? (object)BitConverter.ToUInt64(data, offset)
                : (object)BitConverter.ToDouble(data, offset);
            offset += 8;
            return v;
        }
        if (type == typeof(Vector3))
        {
            float x = (float)ReadValue(typeof(float), data, ref offset);
            float y = (float)ReadValue(typeof(float), data, ref offset);
            float z = (float)ReadValue(typeof(float), data, ref offset);
            return new Vector3(x, y, z);
        }
        if (type == typeof(string))
        {
            int length = (int)ReadValue(typeof(int), data, ref offset);
            Need(data, offset, length);
            string s = Encoding.UTF8.GetString(data, offset, length);
            offset += length;
            return s;
        }
        if (type.IsArray)
        {
            int count = (int)ReadValue(typeof(int), data, ref offset);
            Type elementType = type.GetElementType();
            Array array = Array.CreateInstance(elementType, Math.Max(0, count));
            for (int i = 0; i < array.Length; ++i)
            {
                array.SetValue(ReadValue(elementType, data, ref offset), i);
            }
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            int count = (int)ReadValue(typeof(int), data, ref offset);
            Type elementType = type.GetGenericArguments()[0];
            System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
            for (int i = 0; i < count; ++i)
            {
                list.Add(ReadValue(elementType, data, ref offset));
            }
            return list;
        }
        if (type.IsClass || (type.IsValueType && !type.IsPrimitive))
        {
            object nested = Activator.CreateInstance(type);
            ReadFields(nested, type, data, ref offset);
            return nested;
        }
        throw new ArgumentException("cannot read " + type.Name);
    }
}
