/*
 * A missile pickup used in boss fights: touching it sends AttackBoss to the vehicle and counts the
 * pickup in ssBossManager. Update reveals it and enables its collider as the player nears, drifts
 * it along Velocity while the player is fast and it is less than 100 units ahead, and recycles it
 * once there is no current boss.
 */
using UnityEngine;

public class WeaponMissile : ssPickupItem
{

    public Vector3 Velocity;

    /// <summary>
    /// 角色碰到导弹物件时执行的效果。
    /// </summary>
    /// <param name="TheVehicle"></param>
    public override void PickedUpBy(ssVehicle TheVehicle)
    {
        TheVehicle.SendMessage("AttackBoss");
        ssBossManager.PickMissileItemCountThisTurn++;
        base.PickedUpBy(TheVehicle);
    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Re-arms movement each time a pooled missile is re-enabled.
    /// </summary>
    void OnEnable()
    {
        ShouldUpdate = true;
    }

    protected override void Update()
    {

    	float sqrdist = Vector3.SqrMagnitude(playerTrans.position - selfTrans.position);
    	// Visibility is checked only every fifth frame; the collider check below runs each frame.
    	if(!bVisible && Time.frameCount%5 == 0 && sqrdist < sqrVisibleDistance)
    	{
    	    bVisible = true;
            ssGameWorld.ActiveChildren(selfTrans, true);
    	}
    	
    	if(bVisible && !collider.enabled && sqrdist < maxSqrDistanceToEnableCollider)
    	{
    		collider.enabled = true;
    	}

        if(!ShouldUpdate)
            return;

		//临时解决物件在接近玩家时像幽灵一样冲过去的问题
		float ForwardPosition = Position.z;
		if(player.Velocity.z > BoxMoveMinPlayerSpeed)
        {
			if (ForwardPosition - player.Position.z < 100f)
            {
                // When the next step would pass local z 300, the missile moves under the tile at
                // its z; a corner tile stops its movement until OnEnable, and no tile recycles it.
                if (selfTrans.localPosition.z + Velocity.z > 300)
                {
					GameObject TileObj=ssTrackManager.Instance.GetTileByZ(ForwardPosition) as GameObject;
					
                    if (TileObj != null)
                    {
						if (TileObj.name.Contains ("Corner"))
                        {
							ShouldUpdate=false;
							return;
						}
                        selfTrans.parent = TileObj.transform;
					}
                    else
                    {
						selfTrans.GetComponent<ssObjectPool>().Recycle(-1, false);
					}
				}
                selfTrans.localPosition += Velocity * Time.deltaTime;
			}
		}
        
        //如果在Boss战中找不到事件触发对象则销毁自身
        if (ssBossManager.Instance.CurrentBoss == null)
        {
            bAlive = false;
            gameObject.GetComponent<ssObjectPool>().Recycle(-1, false);
        }
    }

    public override bool CanPickdeUpInFriendRelay
	{
		get
		{
            return true;
		}
	}
}
