/*
 * Animates registered wheel transforms, grouped as front or rear tires in a dictionary. Each
 * Update call sets every tire's local rotation from the owner's yaw and forward speed. Front tires
 * are also steered about the up axis, and all tires spin about the right axis by one rolling angle
 * shared across the manager. Nothing here runs on its own, so the caller must call Update every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ssVehicleTireManager
{
    public enum TireType
    {
        ETT_FrontTire,
        ETT_RearTire,
    };

    protected Dictionary<TireType, List<Transform>> TireDict = new Dictionary<TireType, List<Transform>>();

    protected float curTireRot = 0;
    public float tireRadius = 0.125f; //半径(默认0.125)

    /// <summary>
    /// Null tires are ignored. The same transform can be added twice, and UnRegisteTire removes
    /// only one entry per call.
    /// </summary>
    public void RegisteTire(TireType _tireType, Transform _tire)
    {
        if (_tire)
        {
            List<Transform> list = null;
            if (!TireDict.TryGetValue(_tireType, out list))
            {
                list = new List<Transform>();
                TireDict.Add(_tireType, list);
            }
            list.Add(_tire);
        }
    }

    public void UnRegisteTire(TireType _tireType, Transform _tire)
    {
        if (_tire)
        {
            List<Transform> list = null;
            if (TireDict.TryGetValue(_tireType, out list))
            {
                int foundIndex = list.IndexOf(_tire);
                if (foundIndex >= 0)
                    list.RemoveAt(foundIndex);
            }
        }
    }

    public void Update(float _yaw, float _velocityZ)
    {
        // for loop all tires, update them
        foreach (var tireType in TireDict)
        {
            if (tireType.Value != null)
            {
                RotateTire(tireType.Value, tireType.Key, _yaw, _velocityZ);
            }
        }
    }

    protected void RotateTire(List<Transform> _tireList, TireType _tireType, float _ownerYaw, float _ownerVelocityZ)
    {
        for (int i = 0, imax = _tireList.Count; i < imax; ++i)
        {
            Transform tire = _tireList[i];
            if (tire)
            {
                Quaternion quaternion = Quaternion.identity;

                switch (_tireType)
                {
                    // Steering is 1.5 times the yaw and is applied first, so the spin below turns
                    // about the steered wheel's own axis.
                    case TireType.ETT_FrontTire:
                        {
                            //扭转前轮
                            quaternion *= Quaternion.AngleAxis(_ownerYaw * 1.5f, Vector3.up);
                            break;
                        }
                }

                // The step is speed / radius * deltaTime, for example 5 / 0.125 * 0.02 = 0.8
                // degrees. curTireRot is a single field advanced inside the loop, so every tire
                // adds a step and later tires get a larger angle. Above 360 the angle resets to 0,
                // and with a negative speed it never resets.
                curTireRot += _ownerVelocityZ / tireRadius * Time.deltaTime;
                if (curTireRot > 360)
                    curTireRot = 0;
                quaternion *= Quaternion.AngleAxis(curTireRot, Vector3.right);

                tire.localRotation = quaternion;
            }
        }
    }

    public void SetAllTireVisibiliaty(bool _visiable)
    {
        foreach (var tireType in TireDict)
        {
            List<Transform> list = tireType.Value;
            for (int i = 0; i < list.Count; ++i )
            {
                Transform tireList = list[i];
                tireList.gameObject.SetActiveRecursively(_visiable);
            }
        }
    }
};
