using System.Collections.Generic;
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
    ssObjConfig mObjConfig;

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
    /// Sets the object up from its formation config: the params it sets over the brush's default
    /// params (ssObjConfig.MergeConfig).
    /// </summary>
    public void InitByConfig(byte[] config, Dictionary<int, byte[]> defaultConfig)
    {
        ClearObjConfig();
        byte[] data = ssObjConfig.MergeConfig(config, defaultConfig);
        if (data != null && data.Length > 0)
        {
            InitByConfigImpl(data, 0);
        }
    }

    /// <summary>
    /// Reads the object type's config from data at offset (see RealInit); the base has none.
    /// </summary>
    protected virtual void InitByConfigImpl(byte[] _data, int _offset)
    {
    }

    protected virtual void ClearObjConfig()
    {
        mObjConfig = null;
    }

    protected T GetConfig<T>() where T : ssObjConfig
    {
        return mObjConfig as T;
    }

    /// <summary>
    /// Reads the object type's config of type T from data at offset (ssObjConfig.Load),
    /// advancing offset.
    /// </summary>
    protected void RealInit<T>(byte[] _data, ref int _offset) where T : ssObjConfig, new()
    {
        T config = new T();
        config.Load(_data, ref _offset);
        mObjConfig = config;
    }
}
