/*
 * A gem that scores and plays a sound when picked up and, while the player is in magnetic mode,
 * starts following the player once it comes within Dstance. realDistance holds Dstance squared so
 * it can be compared with a squared distance, e.g. 13 gives 169.
 */
using UnityEngine;

/// <summary>
/// 红宝石。
/// </summary>
public class Ruby : ssPickupItem
{

    public int baseScoreValue = 100;

    public float Dstance = 13f;

    //是否受磁铁吸引，影响飞行效果的判断
    protected bool bInMagneticState = false;
    float realDistance;

    protected bool forbidMagnetic = false;

    public float minComboCoinPickTime = 0.5f;
    [System.NonSerialized]
    public static int comboEatCoinCount = 0;

    public Ruby()
    {

    }

    protected override void Start()
    {
        base.Start();
        realDistance = Dstance * Dstance;

        ShouldUpdate = false;
    }

    public override void Reset()
    {
        base.Reset();
        realDistance = Dstance * Dstance;
        bInMagneticState = false;
        // comboEatCoinCount is static, so resetting any gem clears the combo count for all of
        // them.
        comboEatCoinCount = 0;
    }

    protected override void Update()
    {
        base.Update();

        if (!forbidMagnetic)
        {

        	if(bInMagneticState || player.MagneticMode)
            {
                Vector3 playerPos = playerTrans.position;

                Vector3 distance = playerPos - selfTrans.position;
            
                // Once set, the flag keeps the gem following even after magnetic mode ends, until
                // pickup or Reset clears it.
                if(!bInMagneticState)
                {
                    if (distance.sqrMagnitude < realDistance)
                    {
                       bInMagneticState = true;
                    }
                    else
                    {
                       return;
                    }
                }
            
            
                FollowPlayer();
            }
        }
    }
    
    //角色碰撞到宝石。
    public override void PickedUpBy(ssVehicle TheVehicle)
    {
        // The score depends on the vehicle's forward speed at pickup.
        ssScoreMgr.Instance.AddScore(Protocol.ScoreType.PickUpGreenGems, TheVehicle.Velocity.z, selfTrans.position);
        ssAudioManager.Instance.playEffect(SoundEffectType.ESET_EAT_RUBY, selfTrans.position, false);

        bInMagneticState = false;

        base.PickedUpBy(TheVehicle);
    }

}
