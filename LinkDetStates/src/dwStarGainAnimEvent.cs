/*
 * Plays a star-gain particle and sound at star slot i, but only for slots below MaxStarNum. After
 * the last earned star, it starts the down animation on the end-round dialog. MaxStarNum is static
 * and shared, so it must be set before the calls come in.
 */
using UnityEngine;

public class dwStarGainAnimEvent : MonoBehaviour
{
    public Transform[] Stars = new Transform[0];

    public static int MaxStarNum=0;

    public void PlayStarGainEffect(int i)
    {
        // i is zero-based. With MaxStarNum 2, i values 0 and 1 play and 2 is skipped. i is also
        // limited by the Stars array length.
        if(i+1<=MaxStarNum && i<Stars.Length)
        {
            ssLogger.Log("PlayStarGainEffect...............................................................");
            GameObject obj = Resources.Load("Particles/StarGainEffect") as GameObject;
            if (obj != null)
            {
                GameObject equip = Instantiate(obj) as GameObject;
                if (equip != null)
                {
                    ssUtil.Attach2Parent(equip.transform, transform);
                    equip.transform.localPosition = Stars[i].localPosition;
                }
                if (ssAudioManager.Instance != null)
                {
					ssLogger.Log("SoundEffectType.CustomsStar");
                   
					ssAudioManager.Instance.playEffect(SoundEffectType.CustomsStar, ssUtil.ZeroVect, false);
                }
                // The spawned effect is removed after half a second.
                Destroy(equip, 0.5f);
            }
            if (i == MaxStarNum - 1)
            {
                MenuComponent<dwDialogDriftEndRoundScucess>.Instance.DownAnimationPlay();
            }
        }
    }

   
}
