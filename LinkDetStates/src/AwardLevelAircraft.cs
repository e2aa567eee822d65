/*
 * Plays one randomly chosen animation clip on an effect object beside the award-level track and
 * keeps the object 300 units ahead of the player along z. Once the clip's length has elapsed, the
 * object returns itself to its pool. OnDisable zeroes the timers, so if no clip was found on
 * enable, the object is recycled on its first Update.
 */
using UnityEngine;


public class AwardLevelAircraft : BaseBehaviour
    // 周年赛道奖励关，旁边飞机特效播放类
{
    public GameObject           AnimObj;
    public string[]             AnimName;

    private float               TotalAnimTime;
    private float               CurAnimTime;
    private int                 PlayClipIndex;


    protected override void OnEnable()
    {
        base.OnEnable();

        if (AnimObj)
        {
            int iCount = AnimName.Length;
            // NGUITools.RandomRange includes both ends, so every clip name can be picked.
            PlayClipIndex = NGUITools.RandomRange(0, iCount - 1);

            AnimObj.animation.Stop();
            AnimationClip clip = AnimObj.animation.GetClip(AnimName[PlayClipIndex]);
            if (clip)
            {
                AnimObj.animation.Play(AnimName[PlayClipIndex]);
                TotalAnimTime = clip.length;
                CurAnimTime = 0f;
            }
        }


        CurAnimTime = 0f;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        TotalAnimTime = 0f;
        CurAnimTime = 0f;

        if (AnimObj)
        {
            AnimObj.animation.Stop();
        }
    }

	protected override void Update()
	{
		base.Update();

        CurAnimTime += Time.deltaTime;
        // The time runs from enable, so the object is recycled as soon as its one clip finishes.
        if (CurAnimTime > TotalAnimTime)
        {
            CachedPool.Recycle(-1);
            return;
        }

        if (ssPlayerVehicle.Instance)
        {
            Vector3 playerPos = ssPlayerVehicle.Instance.Position;
            // Only z follows the player; x and y stay where the object was placed.
            CachedTM.position = new Vector3(CachedTM.position.x, CachedTM.position.y, playerPos.z + 300f);
        }
	}
}
