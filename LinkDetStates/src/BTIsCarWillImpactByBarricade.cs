/*
 * Barricade check that hooks into BTBaseLaneStatusConditional through UpdateBlockedStatus. It
 * scans colliders within FarDetectDistance of curPos and keeps scene objects with ObjectLaneInfo
 * that lie ahead along the vehicle's velocity and at least NearDetectDistance away. For each one
 * it marks the object's lane range occupied in m_LanesFreeStatus, and it reports whether any lane
 * was marked.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/Car")]
[TaskDescription("探测车辆前方一段距离内是否有路障，如果这个范围内有任何路障即将碰撞，返回Success并带上建议行走的无障碍子道，否则返回Failure")]
public class BTIsCarWillImpactByBarricade : BTBaseLaneStatusConditional
{
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override bool UpdateBlockedStatus(Vector3 curPos)
    {
        bool WillHitByBarricade = false;

        IVehicle mVehicle = mGBParams.mVehicle;
        GameObject mSelfGO = mVehicle.GetModelGO();

        //当前车辆的模型GameObject，检查其是否带有碰撞体
        Collider mSelfTrigger = mSelfGO.GetComponent<Collider>();
        // Without a collider on the model object, nothing is scanned and false is returned.
        if (mSelfTrigger != null)
        {
            //直接查询这个自己周围的碰撞体，然后把里边的路障列出来
            var sc = Physics.OverlapSphere(curPos, FarDetectDistance.Value);
            foreach (Collider c in sc)
            {
                if (c != null)
                {
                    //这个对象是路障
                    var mOLIDesc = c.GetComponent<ObjectLaneInfo>();
                    if (mOLIDesc != null && mOLIDesc.mCollisionType == CollisionObjectType.ScenceObject)
                    {
                        Transform tOther = mOLIDesc.gameObject.transform;

                        //自身的碰撞体和路障的碰撞体不应该是一个值，这样就会变成自己碰撞自己了
                        if (mSelfGO != mOLIDesc.gameObject)
                        {
                            Vector3 delta = tOther.position - curPos;
                            Vector3 velocity = mVehicle.ECU.ReadVehicleLinearVel();
                            //只有距离是大于一定值的
                            //位置在自己车辆面朝方向的前方
                            if (Vector3.Dot(delta, velocity) > 0 && delta.magnitude >= NearDetectDistance.Value)
                            {
                                //障碍区间内的所有子道，全部置为“不可用”
                                for (int idx = mOLIDesc.BlockLaneBegin; idx <= mOLIDesc.BlockLaneEnd; idx++)
                                {
                                    SetLaneFreeStatus(idx, false, m_LanesFreeStatus);
                                    WillHitByBarricade = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return WillHitByBarricade;
    }
}
