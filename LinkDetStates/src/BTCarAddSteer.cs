/*
 * Sends a timed steering offset to the vehicle's action manager once per start, then reports
 * success on its first update.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("IxbeRaProject/Car"),TaskDescription("随机转方向盘，给大卡车用")]
    public class BTCarAddSteer : BTBaseAction {
        [Tooltip("这个动作持续多久")]
        public SharedFloat Time;
        [Tooltip("叠加到原始值")]
        public SharedFloat AddSteer;

        /// <summary>
        /// Created lazily on the first start and reused on later starts; only OnDestroy drops it.
        /// </summary>
        ICarAddSteerActionParam mSteerParam;
        
        public override void OnStart()
        {
            base.OnStart();
            if(mSteerParam == null) {
                mSteerParam = mGBParams.mVehicle.ActionMgr.NewActionParam<ICarAddSteerActionParam>();
            }
            // Inside this class, Time names the SharedFloat field, not UnityEngine.Time;
            // FrameDeltaTime in the base still reads the engine clock.
            mSteerParam.Time = Time.Value;
            mSteerParam.AddSteerVal = AddSteer.Value;
            mGBParams.mVehicle.ActionMgr.DoAction(mSteerParam);
        }

        public override TaskStatus OnUpdate()
        {
            if(mGBParams == null || mGBParams.mVehicle == null) {
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            mSteerParam = null;
        }

    }
