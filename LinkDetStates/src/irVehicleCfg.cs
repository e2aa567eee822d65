/*
 * Serializable vehicle tuning values. FrictionSpeed is stored in a FloatCrypto that starts at 20
 * and is reached through the property.
 */
using System;

[Serializable]
public class irVehicleCfg {
    private FloatCrypto _FrictionSpeed = new FloatCrypto(20f);
    public float FrictionSpeedLerp = 0.1f;
    public float ModelRotateAround = 4f;
    public float FrictionSpeed {
        get { return _FrictionSpeed.Value; }
        set { _FrictionSpeed.Value = value; }
    }
}
