using UnityEngine;

/// <summary>
/// The looping wind noise of a race car; the generator sets its volume and pitch from the speed.
/// </summary>
public class NssRaceCarWndNoise
{
    private AudioClip clip;
    private AudioSource source;
    private float volume;
    private float pitch = 1f;

    public NssRaceCarWndNoise(AudioClip clip)
    {
        this.clip = clip;
    }

    public void Play()
    {
        if (source != null || clip == null)
        {
            return;
        }
        source = ssAudioManager.PlaySfx(clip, true, volume);
        if (source != null)
        {
            source.volume = volume;
            source.pitch = pitch;
        }
    }

    public void Stop()
    {
        if (source != null)
        {
            source.Stop();
            source = null;
        }
    }

    public void SetVolume(float value)
    {
        volume = value;
        if (source != null)
        {
            source.volume = value;
        }
    }

    public void SetPitch(float value)
    {
        pitch = value;
        if (source != null)
        {
            source.pitch = value;
        }
    }
}
