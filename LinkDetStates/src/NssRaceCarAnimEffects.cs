using UnityEngine;

/// <summary>
/// Effects that go with an animated object (a drift car's chassis or an animated scene object):
/// its particle systems are started and stopped together. With the time scale disabled its
/// animations keep playing at real speed while the game runs in slow motion.
/// </summary>
public class NssRaceCarAnimEffects : MonoBehaviour
{
    private bool mFollowTimeScale = true;

    public void PlayEffects(bool play)
    {
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < systems.Length; ++i)
        {
            if (play)
            {
                systems[i].Play(true);
            }
            else
            {
                systems[i].Stop(true);
            }
        }
    }

    public void EnableTimeScale(bool enable)
    {
        mFollowTimeScale = enable;
        ApplyAnimationSpeed();
    }

    void Update()
    {
        if (!mFollowTimeScale)
        {
            ApplyAnimationSpeed();
        }
    }

    void ApplyAnimationSpeed()
    {
        Animation anim = GetComponent<Animation>();
        if (anim == null)
        {
            return;
        }
        float speed = (mFollowTimeScale || Time.timeScale <= 0f) ? 1f : 1f / Time.timeScale;
        foreach (AnimationState state in anim)
        {
            state.speed = speed;
        }
    }
}
