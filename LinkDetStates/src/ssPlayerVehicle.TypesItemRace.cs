/*
 * Item-race types and behaviours for the player vehicle. SpeedEffect clones an effect template
 * under named sockets once in Init, then turns those clones on or off in Show, ignoring repeated
 * states and changes during a lock time. The two score config classes keep chance and multiplier
 * in IntCrypto wrappers behind read-only properties. A coroutine places a left or right collision
 * effect between the player and an NPC vehicle and shows it briefly, and the warning update flags
 * threats on each side and passes both flags to the in-game menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ssPlayerVehicle : ssVehicle
{
    #region DataDefine

    [System.Serializable]
    public class SpeedEffect
    {
        public GameObject effectTemplate = null;
        public string[] effectSockets = null;
        private Transform[] effectScoketsTrans = null;
        public Transform[] robotEffectScoketsTrans = null;
        [System.NonSerialized, HideInInspector]
        public GameObject[] effects = null;
		// 특별 속도에 변화가 생겼을 때, 업데이트 마다 이펙트 컨트롤을 무시하기 위해 마지막 상태를 저장함
		private bool lastVisibleStatus = false;
        /// <summary>
        /// Time until which Show ignores further changes; 0 means no lock is active.
        /// </summary>
        private float LockTime;

        /// <summary>
        /// Robot form forces bShow to false. A change goes through only after Init has created the
        /// effects, when the requested state differs from the last one, and when any lock has run
        /// out. For example, at Time.time 10 with fLockTime 2, later calls are ignored until 12; a
        /// call with no lock time sets LockTime to 0, so the next differing state applies at once.
        /// </summary>
        public void Show(bool bShow, float fLockTime = 0)
        {
            // Robot form doesn't have speed effect
            if(Instance && Instance.bRobotForm)
                bShow = false;

            if(effects != null &&
				bShow != lastVisibleStatus &&
                Time.time >= LockTime)
			{
				lastVisibleStatus = bShow;
                LockTime = fLockTime > 0 ? Time.time + fLockTime : 0;

                int count = effects.Length;
                for(int i = 0; i < count; ++i)
                {
                    effects[i].SetActiveRecursively(bShow);
                }
            }
        }

        /// <summary>
        /// Returns early once effects exist, so repeated calls never clone twice. Each socket name
        /// is looked up under meshObjTrans, the template is cloned there and hidden.
        /// lastVisibleStatus is reset to false to match the hidden clones, so the next Show(true)
        /// passes the state check.
        /// </summary>
        public void Init(Transform meshObjTrans)
        {
			if (effects != null)
			{
				return;
			}

			// 처음에 이펙트를 껐다가, 튜닝에 의해 업데이트 되는 경우가 있어, 업데이트 코드에서 다시 살리도록 하고, 기본 상태는 꺼져 있게 수정
			lastVisibleStatus = false;

            int iSockCount = effectSockets.Length;
            effects = new GameObject[iSockCount];
            effectScoketsTrans = new Transform[iSockCount];

            for(int i = 0; i < iSockCount; ++i)
            {
                effectScoketsTrans[i] = meshObjTrans.Find(effectSockets[i]);
                effects[i] = ssGameWorld.Clone(effectTemplate, effectScoketsTrans[i]);
                effects[i].SetActiveRecursively(false);
            }
        }
    }
    #region Combo
    /// <summary>
    /// Chance and multiplier are set only in the constructor and can only be read afterwards; the
    /// four float fields are public and are set separately.
    /// </summary>
    public class ComboCritScoreCfg
    {
        private IntCrypto _iChance = new IntCrypto(0); ///< 확률(%)
        private IntCrypto _iMulti = new IntCrypto(0); ///< 배율 100 = 1배
        public float ComboScoreIncrease;
        public float ComboCritScoreIncrease;
        public float ComboScoreMultiple;
        public float ComboCritScoreMultiple;
        public ComboCritScoreCfg(int chance, int multi)
        {
            _iChance.Value = chance;
            _iMulti.Value = multi;
        }
        public int iMulti
        {
            get { return _iMulti.Value; }
        }
        public int iChance
        {
            get
            {
                return _iChance.Value;
            }
        }

    }
    #endregion
    #region Acceleration energy
    public class AccEnergScoreCfg
    {
        private IntCrypto _iChance = new IntCrypto(0); ///< 확률(%)
        private IntCrypto _iMulti = new IntCrypto(0); ///< 배율 100 = 1배
        public int BaseScore;//Multiple                
        public float ScoreIncreaseByComboNum;
        public float BaseRandom;
        public AccEnergScoreCfg(int chance, int multi)
        {
            _iChance.Value = chance;
            _iMulti.Value = multi;
        }

        /// <summary>
        /// This constructor leaves _iChance and _iMulti at their initial 0, so iChance and iMulti
        /// read 0. Note the order: b goes to BaseRandom and a to ScoreIncreaseByComboNum.
        /// </summary>
        public AccEnergScoreCfg(int s, float b, float a)
        {
            BaseScore = s;
            ScoreIncreaseByComboNum = a;
            BaseRandom = b;
        }
        public int iMulti
        {
            get { return _iMulti.Value; }
        }
        public int iChance
        {
            get
            {
                return _iChance.Value;
            }
        }

    }
    #endregion // Acceleration energy
    #endregion

    #region Enumeration

    public enum TrafficCollisionEffectType
    {
        ETCET_DropRuby,
        ETCET_DropNo2,  // nitro, not no2( 노투 )

        /// <summary>
        /// Placed last, so its value is 2, the number of entries before it.
        /// </summary>
        ETCET_Count
    }


    private enum DragDirection
    {
        E_None,
        E_Left,
        E_Right,
    }

    #endregion // Enumeatration


    #region Delegate

    public delegate void OnCollide(ssNPCVehicle hitTarget);

    #endregion // Delegate
    /// <summary>
    /// Does nothing if either vehicle has no body collider description.
    /// </summary>
    IEnumerator irPlayCollideWithEnemyEffect(ssNPCVehicle _enemy)
    {
        CollisionBehaviour.ColliderDesc collideDesc = GetVehicleBodyColliderDesc();
        CollisionBehaviour.ColliderDesc enemyDesc = _enemy.GetVehicleBodyColliderDesc();
        if (collideDesc != null && enemyDesc != null)
        {
            Vector3 absolutePos = Vector3.zero;

            Vector3 boxCenter = this.CachedTM.localPosition + collideDesc.Offset;
            Vector3 enemyBoxCenter = _enemy.CachedTM.localPosition + enemyDesc.Offset;

            // The rounded offset is reduced to a sign of -1, 0 or 1. For example, 3.4 - 1.0 rounds
            // to 2 and becomes 1, while any gap under 0.5 rounds to 0.
            int xDir = Mathf.RoundToInt(enemyBoxCenter.x - boxCenter.x);
            xDir = (xDir == 0 ? 0 : xDir / Mathf.Abs(xDir));

            int zDir = Mathf.RoundToInt(enemyBoxCenter.z - boxCenter.z);
            zDir = (zDir == 0 ? 0 : zDir / Mathf.Abs(zDir));

            // If the enemy is behind (zDir < 0), the point lies on the enemy's side edge facing
            // the player and on the player's rear edge. Otherwise it lies on the player's side
            // edge facing the enemy and on the enemy's rear edge. For example, with the player box
            // at x 0 and extent 1, and the enemy at x 2 and not behind, posX is 1.
            float posX = zDir < 0 ? enemyBoxCenter.x - xDir * enemyDesc.Extent.x : boxCenter.x + xDir * collideDesc.Extent.x;
            float posY = boxCenter.y + 1.5f;
            float posZ = zDir < 0 ? boxCenter.z - collideDesc.Extent.z : enemyBoxCenter.z - enemyDesc.Extent.z;

            absolutePos = new Vector3(posX, posY, posZ);
            
            Vector3 relatedPos = absolutePos - boxCenter;

            // The sign of the offset from the player's box centre picks the right or left effect.
            // An offset of exactly 0 picks one at random, since Range(0, 2) returns 0 or 1.
            if (relatedPos.x > 0)
            {
                irCollisionEffectWithEnemy = irCollisionEffectWithEnemyRight;
            }
            else if (relatedPos.x < 0)
            {
                irCollisionEffectWithEnemy = irCollisionEffectWithEnemyLeft;
            }
            else
            {
                int left = UnityEngine.Random.Range(0, 2);
                if (left == 0)
                {
                    irCollisionEffectWithEnemy = irCollisionEffectWithEnemyRight;
                }
                else
                {
                    irCollisionEffectWithEnemy = irCollisionEffectWithEnemyLeft;
                }
            }

            irCollisionEffectWithEnemy.transform.localPosition = relatedPos;
            irCollisionEffectWithEnemy.SetActiveRecursively(true);
            PlayVehicleSound(VehicleSoundType.sidecollision, false, 1.0f, false);
            // The effect and the side-collision sound last 0.5 seconds, after which both are
            // stopped and the field is cleared.
            yield return new WaitForSeconds(0.5f);

            irCollisionEffectWithEnemy.SetActiveRecursively(false);
            irCollisionEffectWithEnemy = null;
            StopVehicleSound(VehicleSoundType.sidecollision);
        }


    }

    void irUpdateThreateningWarning()
    {
        bool left = false;
        bool right = false;
        // The x half-extent of 100 covers both sides of the track, and BossBattleHpRatio is used
        // as the y half-extent.
        Vector3 halfExtents = new Vector3(100.0f, BossBattleHpRatio, irItemRaceManager.Instance.ThreateningWarningDistance);
        Vector3 pos = transform.position;
        Vector3 center = pos;
        // Moving the centre back by the z half-extent makes the box span from the player's z back
        // by twice ThreateningWarningDistance, so it covers only the area behind the player.
        center.z -= halfExtents.z;
        int hitCount = CollisionEngine.OverlapTest(ref center, ref halfExtents, CollisionBehaviour.EColliderGroup.EnemyBullet);
        // Only the first hitCount entries of the shared QueryResult array belong to this query.
        CollisionEngine.FHitObject[] hitObjs = CollisionEngine.QueryResult;
        for (int h = 0; h < hitCount; ++h)
        {
            CollisionEngine.FHitObject cf = hitObjs[h];
            CollisionBehaviour collision = CollisionEngine.GetColliderOwner<CollisionBehaviour>(cf.Index);
            if (collision == null)
                continue;

            if (!collision.CachedGO.active)
                continue;

            if (collision.gameObject == this.gameObject)
            {
                continue;
            }

            // Bullets fired by this vehicle and mines are skipped; other colliders in the
            // EnemyBullet group still count.
            BulletBase bullet = collision.GetComponent<BulletBase>();
            if (bullet)
            {
                if (irIsBulletOwner(bullet))
                    continue;

                if (bullet.bulletMine != null)
                {
                    continue;
                }
            }

            Vector3 othrPos = collision.transform.position;
            float distanceForward = pos.z - othrPos.z;
            // A threat at exactly the player's x counts as the left side.
            if (othrPos.x > pos.x)
            {
                right = true;
            }
            else
            {
                left = true;
            }
        }

        // / 미니맵 상에 나타나는 플레이어 추격 중인 NPC 검출
        foreach (ssVehicle npc in irItemRaceManager.Instance.Vehicles)
        {
            // A vehicle counts only while it is rushing or giant and behind the player, meaning
            // its z is lower than the player's.
            if (npc != null &&
                npc.gameObject != this.gameObject)
            {
                if (npc.IsRushing || npc.GiantStatus)
                {
                    Vector3 othrPos = npc.transform.position;
                    float distanceForward = pos.z - othrPos.z;
                    if (distanceForward > 0)
                    {
                        if (othrPos.x > pos.x)
                        {
                            right = true;
                        }
                        else
                        {
                            left = true;
                        }
                    }
                }
            }
        }




        // 실제 위험 표시
        if (MenuInGameIR.HasInstance)
        {
            // Both sides are sent on every call, false included, with 1.0 marking the right side
            // and -1.0 the left.
            MenuInGameIR.Instance.ShowAttackWarning(right, 1.0f);
            MenuInGameIR.Instance.ShowAttackWarning(left, -1.0f);
        }
    }
}
