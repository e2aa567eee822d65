/*
 * Implements a boost strip in the award level. When the player's vehicle picks it up, the vehicle
 * is launched forward at ExitSpeed and jumps sideways by several five-unit lanes up to the award
 * level's fly height. On Init the lane shift is chosen first, because the roll animation's
 * direction, the player's turn animation and the positions of the spawned pickups all depend on
 * it. The pickups are laid along the same straight path the jump follows. A flag stops them being
 * spawned twice until PoolReset clears it along with the spawned items.
 */
using UnityEngine;


public class AwardAccelBanding : dfPickupItem
    // 傀儡师企鹅周年赛道奖励关加速带
{
    /// <summary>
    /// Sweeps for collisions only against the Mecha collider group.
    /// </summary>
    protected override CollisionBehaviour.EColliderGroup MoveSweepGroupMask { get { return CollisionBehaviour.EColliderGroup.Mecha; } }

    public Transform                                tfOutPos;
    /// <summary>
    /// Signed lane offset in which each unit is 5 world units along x; a positive value selects the
    /// right-turn animation.
    /// </summary>
    public int                                      ChangeChannel;
    private string                                  PlayerAnim = "PlayerCar_RotationRight02_2";
    public float                                    ExitSpeed = 200;
    public int                                      ItemNum = 10;
    public PrefabCfg                                PickUpItem; 

    private bool                                    bHasGenerateItem = false;
    public bool                                     bRandomChangeChannel = true;
    public AnimationCurve                           TimeCurve;
    public AwardAccelBandingAnim                    RollAnim;


    public override void Init()
    {
        bHasGenerateItem = false;

        // RandomChannel must run before SetRollAnim and GeneratePickUpItem, because both read
        // ChangeChannel and PlayerAnim.
        RandomChannel();
        SetRollAnim();

        GeneratePickUpItem();

        base.Init();
    }

    public override void PoolReset()
    {
        // Clearing the flag and the pickup pool lets the next Init spawn a fresh set of pickups.
        bHasGenerateItem = false;
        PickUpItem.Clear();
        base.PoolReset();
    }


    public override void PickedupByPlayer(ssVehicle vehicle)
    {
        // NPC vehicles pass through without boosting and without the base pickup handling.
        if (vehicle && !vehicle.IsNPC())
        {
            OnAccel(vehicle as ssPlayerVehicle);
            base.PickedupByPlayer(vehicle);
        }
    }


    private void OnAccel(ssPlayerVehicle vehicle)
    {
        vehicle.Velocity.z = ExitSpeed;
        vehicle.Velocity.y = 0;

        //播放主角的动画
        float time = vehicle.PlayAnimation(PlayerAnim);

        // Example: at x = 10 with ChangeChannel = -3 the target is -5. The clamp keeps the landing
        // within the lanes from -10 to 10.
        float x = Mathf.Clamp(vehicle.Position.x + 5f * ChangeChannel, -10f, 10f);

        // Forward distance is the new forward speed times the animation length, so the jump ends
        // roughly where the turn animation does.
        Vector3 targetpos = new Vector3(x, AwardLevelMgr.AwardLevelFlyHeight.Value, vehicle.Position.z + vehicle.Velocity.z * time);

        vehicle.EnterTargetJumping(null, targetpos, TimeCurve, TARGETJUMPTYPE.AwardLevelAccelBand);

        if (ssAudioManager.Instance != null)
            ssAudioManager.Instance.playEffect(SoundEffectType.AwardLevelpass, ssPlayerVehicle.Instance.Position);
    }


    private void GeneratePickUpItem()
    {
        if (bHasGenerateItem) return;
        if (null == PickUpItem) return;
        if (tfOutPos == null) return;
        // Each early return leaves the flag unset, so a later Init can try again.
        if (false == ssPlayerVehicle.Instance) return;

        bHasGenerateItem = true;
        PickUpItem.Init();

        Vector3 srcOutPos = tfOutPos.transform.position;
        float time = ssPlayerVehicle.Instance.GetAnimationLength(PlayerAnim);


        float x = srcOutPos.x + 5f * ChangeChannel;
        // Mirrors the jump target in OnAccel, using ExitSpeed directly, so the pickups sit along
        // the jump path.
        Vector3 targetpos = new Vector3(x, AwardLevelMgr.AwardLevelFlyHeight.Value, srcOutPos.z + ExitSpeed * time);


        for (int i = 0; i < ItemNum; ++i)
        {
            float frac = ((float)i) / ItemNum;
            // Positions run from 10% of the path up to, but never reaching, 90%. With ItemNum = 10
            // they are 0.1, 0.18, ... 0.82. An ItemNum of zero spawns nothing.
            float scale = 0.1f + 0.8f * frac;
            scale = Mathf.Clamp01(scale);

            Vector3 pos = Vector3.Lerp(srcOutPos, targetpos, scale);

            dfPickupItem item = PickUpItem.pool.AllocEx<dfPickupItem>(pos, Quaternion.identity, Vector3.one, ssGameWorld.Instance.CompassBossMode);
        }
    }


    private int GetMyCurChannel()
    {
        float fPreLaneX = this.transform.parent.localPosition.x + this.transform.localPosition.x;
        // Rounds x away from zero by half a unit, truncates, then divides by the lane width. For
        // example, x = 10 gives (int)10.5 / 5 = 2, x = -5 gives -5 / 5 = -1, and x = 0 gives 0.
        int iTPreLane = (int)(fPreLaneX + 0.5f * Mathf.Sign(fPreLaneX)) / 5;

        return iTPreLane;
    }


    private void RandomChannel()
    {

        if (bRandomChangeChannel)
        {
            // The magnitudes below are negated for lanes right of centre, so the shift always
            // heads across the centre. From lane 2 the offset is -2 to -4.
            int iPreChannel = GetMyCurChannel();
            if (Mathf.Abs(iPreChannel) == 2)
            {
                // NGUITools.RandomRange includes both ends, so an outer lane moves 2 to 4 lanes
                // and a lane next to the centre moves 2 or 3.
                ChangeChannel = NGUITools.RandomRange(2, 4);
            }
            else if (Mathf.Abs(iPreChannel) == 1)
            {
                ChangeChannel = NGUITools.RandomRange(2, 3);
            }
            else
            {
                // The centre lane moves two lanes left or right at random.
                int iLeftOrRight = NGUITools.RandomRange(0, 1);
                if (iLeftOrRight == 0) //往左走
                    ChangeChannel = -2;
                else
                    ChangeChannel = 2;
            }

            //反方向
            ChangeChannel = iPreChannel > 0 ? -ChangeChannel : ChangeChannel;
        }

        // Runs even when randomizing is off, so an inspector-set ChangeChannel still picks the
        // turn animation; zero counts as left.
        if (ChangeChannel > 0)
            PlayerAnim = "PlayerCar_RotationRight02_2";
        else
            PlayerAnim = "PlayerCar_RotationLeft02_2";
    }

    private void SetRollAnim()
    {
        // Spins the strip's roll animation the same way as the lane shift: left for zero or
        // negative.
        if (RollAnim)
            RollAnim.m_iDirection = ChangeChannel > 0 ? 1 : -1;
    }

    /// <summary>
    /// Returns true unconditionally, overriding the base class's answer.
    /// </summary>
    public override bool CanPlayEffectInInterval()
    {
        return true;
    }
}
