using UnityEngine;

/// <summary>
/// It should be attached to the animation node
/// </summary>
public class AnmSoundPlayer : MonoBehaviour {

    /// <summary>
    /// Meant for animation events; does nothing when no audio manager exists.
    /// </summary>
    public void Play(SoundEffectType anmSound)
    {
        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(anmSound, Vector3.zero, false);
        }
    }
}
