/*
 * A roadblock pickup that a vehicle knocks over: it plays a random hit animation blended against
 * the base clip, applies Accel (negative by default) through the shared accel-banding buffer
 * unless the vehicle is protected, and recycles itself after two seconds. Awake caches the
 * animation node's local pose for Reset to restore, and Start fills Anims, which PlayRandomAnim
 * needs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 路障。
/// </summary>
public class Barrier : ssPickupItem
{
	public float Accel = -3f;
	
	private Animation anim;
	
	protected List<AnimationState> Anims=new List<AnimationState>();


    private Transform AnimNodeTrans;//动画节点
    private Vector3 Pos;
    private Quaternion quater;

        /// <summary>
        /// 权重。
        /// </summary>
        public AnimationCurve animWeight;
        /// <summary>
        /// 动画播放速度。
        /// </summary>
        public AnimationCurve animSpeed;
       AnimationState CurrentAnimState;

    void Awake()
    {
        //保存本物件的顶点位置和转角，
        AnimNodeTrans = selfTrans.GetChild(0);
        Pos = AnimNodeTrans.localPosition;
        quater = AnimNodeTrans.localRotation;
    }

	protected override void Start()
    {
		
		anim = GetComponentInChildren<Animation>();

        // Enumeration order fixes the indices; index 0 serves as the base clip.
        foreach (AnimationState animateState in anim)
        {
			Anims.Add(animateState);
		}

		base.Start();
	}
	
	protected void PlayRandomAnim(ref List<AnimationState> anims)
    {
		
		if(anims.Count <= 0)
        {
			return;
		}

        // Both curves are sampled at the player's forward speed; a weight of 0.7 gives the hit
        // clip 0.7 and the base clip 0.3.
        float Weight = animWeight.Evaluate(player.Velocity.z);
        float speed=animSpeed.Evaluate(player.Velocity.z);
        // Index 0 is excluded because it is the base clip; with only one clip there is no hit
        // animation to play.
        if (anims.Count <= 1)
        {
            return;
        }
        // The integer overload excludes the upper bound, so k runs from 1 to Count-1.
        int k = UnityEngine.Random.Range(1, anims.Count);
        CurrentAnimState = anims[k];
        CurrentAnimState.enabled = true;
        CurrentAnimState.weight = Weight;
        CurrentAnimState.speed = speed;
        anims[0].weight = 1 - Weight;
        CurrentAnimState.normalizedTime = 0f;
	}

	//检测碰撞
	public override void PickedUpBy(ssVehicle TheVehicle)
	{
        // && binds tighter than ||, so this skips a spent barrier, a ghost vehicle not in No2Mode,
        // and a jumping vehicle.
        if (!bAlive || TheVehicle.GhostMode && !TheVehicle.No2Mode || TheVehicle.IsJumping)
        {
            return;
        }
        PlayRandomAnim(ref Anims);

		ssAudioManager.Instance.playEffect(SoundEffectType.ESET_EAT_TRAFFIC_BARRIER,selfTrans.position,false);
		
		//如果角色没有进入无碰撞状态则执行无碰撞效果
        if (!TheVehicle.No2Mode && !TheVehicle.BeProtectedState && !TheVehicle.bHasShield)
        {
            ssBufferMgr bufferMgr = ssGameWorld.Instance.BufferMgr;
            AccelBandingBuffer buffer = bufferMgr.GetBufferItem(EBufferType.EBT_ACCEL_BANDING) as AccelBandingBuffer;
            buffer.Acceleration = Accel;
            // Sound and effect are off only for this activation and restored right after, since
            // the buffer object is shared.
            buffer.EnableSound = false;
            buffer.EnableEffect = false;
            bufferMgr.ActiveBuffer(EBufferType.EBT_ACCEL_BANDING, TheVehicle,
                                    TheVehicle.selfTransform.position, true, false, -1, false, 0, EBufferTriggerType.Normal);
            buffer.EnableSound = true;
            buffer.EnableEffect = true;
		}
        // Checked after the slowdown, so a protected vehicle is not slowed but loses its
        // anti-collision buffer to this hit.
        if (TheVehicle.BeProtectedState)
        {
            ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_ANTICOLLISION);
        }
        Affect(TheVehicle);
		//播放碰撞后的音效等
		PlayEffects(TheVehicle);
        bAlive = false;
        base.gameObject.GetComponent<ssObjectPool>().Recycle(2f,false);
        
        

	}
	/// <summary>
	/// 重置并回收本物件
	/// </summary>
	public override void Reset()
    {
        
        #region---把本物件的动画节点还原---
        AnimNodeTrans.localPosition = Pos;
        AnimNodeTrans.localRotation = quater;
        #endregion

        base.Reset();
	}
}
