using UnityEngine;

/// <summary>
/// Plays a race car's engine: one looping clip per gear (the last clip serves the higher gears),
/// its pitch set from the engine speed, and a one-shot clip on each gear change.
/// </summary>
public class NssRaceCarEngingPitch
{
    private AudioClip[] engineClips;
    private AudioClip gearClip;
    private AudioSource engineSource;
    private int clipIndex = -1;
    private float pitch = 1f;

    public NssRaceCarEngingPitch(AudioClip[] engineClips, AudioClip gearClip)
    {
        this.engineClips = engineClips;
        this.gearClip = gearClip;
    }

    public bool IsPlaying
    {
        get { return engineSource != null; }
    }

    /// <summary>
    /// Starts (or switches to) the loop of the given gear (0-based).
    /// </summary>
    public void Play(int gear)
    {
        if (engineClips == null || engineClips.Length == 0)
        {
            return;
        }
        int index = Mathf.Clamp(gear, 0, engineClips.Length - 1);
        if (engineSource != null && index == clipIndex)
        {
            return;
        }
        Stop();
        if (engineClips[index] == null)
        {
            return;
        }
        engineSource = ssAudioManager.PlaySfx(engineClips[index], true);
        clipIndex = index;
        if (engineSource != null)
        {
            engineSource.pitch = pitch;
        }
    }

    public void Stop()
    {
        if (engineSource != null)
        {
            engineSource.Stop();
            engineSource = null;
        }
        clipIndex = -1;
    }

    public void SetPitch(float value)
    {
        pitch = value;
        if (engineSource != null)
        {
            engineSource.pitch = value;
        }
    }

    public void PlayGearShift()
    {
        if (gearClip != null)
        {
            ssAudioManager.PlaySfx(gearClip, false);
        }
    }
}
