/*
 * Draws a laser as LineRenderer polylines starting at the bullet's position. With no targets it
 * draws a straight beam of LaserLength along forward, shortened where it would pass below
 * GroundHeight, and puts a miss-hit effect at that ground point. With targets it runs through them
 * in order of their distance along forward. SetTarget stores and sorts up to MAX_POINT_NUM target
 * points, Init clears the renderers under the current visual, and Update redraws every frame.
 */
using UnityEngine;
using System;
using Protocol;

public class TargetData : IComparable
{
    public float dis;
    public Vector3 pos;

    /// <summary>
    /// Orders by dis ascending, which Array.Sort in SetTarget relies on. Equal distances compare as
    /// 0, so their order after sorting is not fixed.
    /// </summary>
    int IComparable.CompareTo(object obj)
    {
        TargetData other = (TargetData)obj;
        if (this.dis < other.dis)
            return -1;
        else if (this.dis > other.dis)
            return 1;
        return 0;
    }
}

public class BulletLaser : MonoBehaviour {
    public bool BlockByEnermy = true;
    public float LaserLength = 50;
    
    [HideInInspector]
    public static float GroundHeight = 0;
    [HideInInspector]
    public GameObject GroundBlockEffectInstance;

    [HideInInspector]
    public static int MAX_POINT_NUM = 10;
    
    /// <summary>
    /// Number of valid entries in targets; 0 selects the straight-beam drawing in UpdateLine.
    /// </summary>
    private int targetCnt = 0;
    [HideInInspector]
    public TargetData[] targets = new TargetData[MAX_POINT_NUM];

    private LaserEffect effect;

    private BulletBase bulletBase;

    private void Awake()
    {
        bulletBase = GetComponent<BulletBase>();
    }

    /// <summary>
    /// Called from BulletBase.InitBulletShow after the visual is attached, so the child LaserEffect
    /// can be found. Setting zero vertices hides each line until the next UpdateLine.
    /// </summary>
    public void Init()
    {
        effect = GetComponentInChildren<LaserEffect>();

        if (effect)
        {
            for (int index = 0; index < effect.laserRender.Length;++index )
            {
                LineRenderer hookRender = effect.laserRender[index];
                if (hookRender)
                {
                    hookRender.SetVertexCount(0);
                }
            }
        }
    }

	private void Update () {
        UpdateLine();
	}

    /// <summary>
    /// Counts above MAX_POINT_NUM are cut down to it. Each point's dis is its projection on
    /// forward, so a point 10 units ahead and 3 to the side gets 10. Only the first targetCnt
    /// entries are sorted.
    /// </summary>
    public void SetTarget(Vector3[] targetPoses, int nCnt)
    {
        targetCnt = Math.Min(nCnt, MAX_POINT_NUM);

        if (targetPoses == null)
            return;

        for (int i = 0; i < targetCnt; i++)
        {
            if (targets[i] == null)
            {
                targets[i] = new TargetData();
            }
            targets[i].pos = targetPoses[i];

            Vector3 startTotarget = targetPoses[i] - transform.position;
            targets[i].dis = Vector3.Dot(startTotarget, transform.forward);
        }


        Array.Sort(targets, 0, targetCnt);
    }

    /// <summary>
    /// The result is handed to SetPosition, putting the points in the renderer's own frame, shifted
    /// by its local position turned by its local rotation.
    /// </summary>
    Vector3 ToObjectLocal(GameObject obj, Vector3 position)
    {
        return obj.transform.localRotation * obj.transform.localPosition + obj.transform.InverseTransformPoint(position);
    }

    public void UpdateLine()
    {
        if (effect)
        {
            for (int index = 0; index < effect.laserRender.Length; ++index)
            {
                LineRenderer hookRender = effect.laserRender[index];
                if (hookRender)
                {

                    if (targetCnt == 0)
                    {
                        hookRender.SetVertexCount(2);
                        hookRender.SetPosition(0, ToObjectLocal(hookRender.gameObject, transform.position));

                        float lengthPercent = 1.0f;
                        bool bFoundDestation = false;
                        Vector3 posDestation = Vector3.zero;

                        if (bulletBase.BlockByGround)
                        {
                            // dy is the height above the ground and ySpeed the drop over the full
                            // beam; their ratio is the part of the beam that reaches the ground.
                            // With dy = 5 and a drop of 20, the beam is cut to 25% and ends on the
                            // ground, while a ratio above 1 means the ground is out of reach. A
                            // drop of 0.1 or less is never cut.
                            float dy = transform.position.y - GroundHeight;
                            float ySpeed = -(transform.forward * LaserLength).y;
                            if (ySpeed > 0.1f)
                            {
                                lengthPercent = dy / ySpeed;
                                if (lengthPercent > 1.0f)
                                {
                                    lengthPercent = 1.0f;
                                }
                                else
                                {
                                    bFoundDestation = true;
                                }
                            }
                        }

                        posDestation = transform.position + transform.forward * LaserLength * lengthPercent;
                        if (bFoundDestation)
                        {
                            if (GroundBlockEffectInstance == null)
                            {
                                if (bulletBase.damageBase.MissHitEffect != null)
                                {
                                    GroundBlockEffectInstance = bulletBase.damageBase.MissHitEffect.Alloc(posDestation, Quaternion.identity);
                                }
                            }
                            else
                            {
                                GroundBlockEffectInstance.transform.position = posDestation;
                            }
                        }
                        else
                        {
                            if (GroundBlockEffectInstance)
                            {
                                GroundBlockEffectInstance.GetComponent<ssObjectPool>().Recycle();
                                GroundBlockEffectInstance = null;
                            }
                        }

                        hookRender.SetPosition(1, ToObjectLocal(hookRender.gameObject, posDestation));

                        if (effect)
                        {
                            effect.SetLength((posDestation - transform.position).magnitude);
                        }
                    }
                    else
                    {
                        float dis = 0;

                        // Draws the start point plus one vertex per sorted target. The length
                        // passed to SetLength adds up each target's distance from the start point,
                        // so targets 3 and 5 units away give 8.
                        hookRender.SetVertexCount(targetCnt + 1);
                        hookRender.SetPosition(0, ToObjectLocal(hookRender.gameObject, transform.position));
                        Vector3 searchStart = transform.position;
                        for (int i = 0; i < targetCnt; i++)
                        {
                            dis += (targets[i].pos - searchStart).magnitude;
                            hookRender.SetPosition(i + 1, ToObjectLocal(hookRender.gameObject, targets[i].pos));
                        }

                        if (effect)
                        {
                            effect.SetLength(dis);
                        }
                    }
                }
            }
        }
    }
}
