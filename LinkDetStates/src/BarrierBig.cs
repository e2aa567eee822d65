/*
 * A larger barrier that, unlike its base, applies no slowdown buffer: it plays the hit animation
 * and effects, disables its collider and recycles, and ignores slow NPC vehicles entirely. Start
 * attaches or reuses a CutTester, which Update then polls every frame.
 */
using UnityEngine;

//中号路障
public class BarrierBig : Barrier
{
	private Transform m_RotateNode;
	public float	DecelCoef = 0.3f;


	private CutTester mCutTester;

	protected override void Start()
	{
		base.Start();
		SetRandomRotation();


		mCutTester = GetComponent<CutTester>();
        if (mCutTester == null)
        {
			mCutTester = gameObject.AddComponent<CutTester>();
		}
		mCutTester.InitCutTest(GetChannel, GetPosition, GetBackColliderPosition, GetSelfBoxColliderSize, 1);
	}
	
	public override void PickedUpBy(ssVehicle TheVehicle)
    {
		if (!bAlive || TheVehicle.GhostMode) {
			return;
		}

		// Player vehicles always trigger it; NPCs trigger only above 13 forward speed or in
		// No2Mode.
		if(!TheVehicle.IsNPC()
			|| TheVehicle.Velocity.z > 13f
			|| TheVehicle.No2Mode)
        {
			
            ssAudioManager.Instance.playEffect(SoundEffectType.ESET_EAT_TRAFFIC_BARRIER, selfTrans.position, false);
			
			PlayRandomAnim(ref Anims);
			Affect(TheVehicle);
			PlayEffects(TheVehicle);
            
      bAlive = false;
      collider.enabled = false;

            ssObjectPool pool = gameObject.GetComponent<ssObjectPool>();
            if (pool != null)
            {
                pool.Recycle(2f, false);
            }
	    }

	}
	
	protected override void Update()
    {
		base.Update();

		mCutTester.CheckCutTestByTimeAndDistance();
    }

	/// <summary>
	/// 刷新路障。
	/// </summary>
	public override void Reset()
	{
		SetRandomRotation();
		collider.enabled = true;
		// mCutTester is assigned only in Start, so a Reset before Start skips it.
		if (mCutTester != null)
		{
			mCutTester.Reset();
		}
		base.Reset();
	}
	
	private void SetRandomRotation()
    {
        if (m_RotateNode == null)
        {
          m_RotateNode = gameObject.transform.GetChild(0);//m_RotateNode=模型RoadBarrierBig
        }
        m_RotateNode.localPosition = ssUtil.ZeroVect;
        m_RotateNode.localRotation = Quaternion.identity;

		// Adds 60 degrees about the up axis to the current rotation, so each call from Start and
		// Reset turns the barrier a further 60 degrees.
		selfTrans.Rotate(Vector3.up, 60f);

	}
}
