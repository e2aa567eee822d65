using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the N2O tank of each drift car, made on first request, and updates the tanks while the
/// race runs (StartN2oMgrUpdate). The small boost a car may hold is used with SmallBoostAcceleration
/// for SmallBoostTime seconds.
/// </summary>
public class N2oMgr : MonoBaseModule, IN2oMgr
{
    public float SmallBoostAcceleration;
    public float SmallBoostTime;

    private List<N2oUnit> mUnits = new List<N2oUnit>();
    private bool mUpdating;

    public IN2oUnit GetN2oUnit(IVehicle vehicle)
    {
        if (vehicle == null)
        {
            return null;
        }
        for (int i = 0; i < mUnits.Count; ++i)
        {
            if (mUnits[i].Vehicle == vehicle)
            {
                return mUnits[i];
            }
        }
        N2oUnit unit = new N2oUnit(this, vehicle);
        unit.Init();
        mUnits.Add(unit);
        return unit;
    }

    public void RemoveN2oUnit(IVehicle vehicle)
    {
        for (int i = 0; i < mUnits.Count; ++i)
        {
            if (mUnits[i].Vehicle == vehicle)
            {
                mUnits[i].Release();
                mUnits.RemoveAt(i);
                return;
            }
        }
    }

    public void StartN2oMgrUpdate(bool bStart)
    {
        mUpdating = bStart;
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        if (!mUpdating || deltaTime <= 1e-05f)
        {
            return;
        }
        for (int i = 0; i < mUnits.Count; ++i)
        {
            mUnits[i].Update(deltaTime);
        }
    }

    public override void Release()
    {
        for (int i = 0; i < mUnits.Count; ++i)
        {
            mUnits[i].Release();
        }
        mUnits.Clear();
        mUpdating = false;
    }
}
