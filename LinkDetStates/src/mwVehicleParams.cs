/*
 * Holds tuning numbers for vehicle handling: sideways speed and body tilt with their lerp rates,
 * given separately for normal driving and for drifting, plus drift speed and angle limits,
 * inertia, a speed coefficient range, box offsets and sizes for cut tests, and a collider lerp
 * rate. It has no behaviour of its own. The Serializable attribute lets Unity store and edit an
 * instance when it is a field of a serialized object, with these initializers as the defaults.
 */
using UnityEngine;

[System.Serializable]
public class mwVehicleParams
{
    public float DriftExcess;       //超过控制力意外漂移时候的阻力(为了快速停止意外的转动)
    public float CrossSpeed = 24f;         //施加机体横速度影响时的速度
    public float CrossSpeedLerp = 4;       //控制横速度插值的时候的插值大小
    public float CrossModelAngle = 15;      //可控制的机体倾斜角度
    public float CrossModelAngleLerp = 5;   //可控制的机体倾斜角度插值大小
    public float DriftCrossSpeed = 25;       //漂移横速度
    public float DriftCrossSpeedLerp = 5;   //漂移横速度插值大小
    public float DriftCrossModelAngle = 15; //漂移横速度倾斜角度
    public float DriftCrossModelAngleLerp = 6; //漂移横速度倾斜角度的插值大小
    public int DriftMinSpeed = 250;           //开始漂移的最低速度
    public float DriftInertia = 30;          //漂移时候横惯性
    public float DriftMinAngle = 35;         //漂移最小角度
    public float DriftMaxAngle = 45;         //漂移最大角度
    public float DriftMaxAngleRequireSpeed = 300;//达到漂移最大角度的速度
    public float DriftModelAngleFadeInLerp = 2;  //漂移角度逐渐加大的插值
    public float DriftModelAngleFadeOutLerp = 4;  //漂移角度逐渐减小的插值
    public float NotDriftingInertia = 50;    //非漂移的时候的横惯性
    public float ModelRotateAround = 4;      //机体转动惯性
    public float CustomSpeedCoefDelta = 0.1f; //自定义速度系数的浮动范围
    public float CustomSpeedCoefLerp = 0.5f;  //自定义速度系数的浮动范围的
    public Vector3 MechaCutTesterOffset = new Vector3(0, 0, 3.5f);
    public Vector3 MechaCutTesterSize = new Vector3(2.3f, 10, 7);

    public Vector3 BulletCutTesterOffset = new Vector3(0, 0, 5);
    public Vector3 BulletCutTesterSize = new Vector3(2.3f, 10f, 10f);
    public float DriftCutTesterLength = 2;//s
    public float ColliderLerp = 3;
   
      
}
