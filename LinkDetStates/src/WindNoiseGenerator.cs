using UnityEngine;

/// <summary>
/// Wind noise of the player's car: silent below startSpeed, then rising linearly to full volume
/// and pitch at fullSpeed.
/// </summary>
public class WindNoiseGenerator
{
    private static WindNoiseGenerator instance;

    public static WindNoiseGenerator Instance()
    {
        if (instance == null)
        {
            instance = new WindNoiseGenerator();
        }
        return instance;
    }

    private float minVolume;
    private float maxVolume;
    private float minPitch = 1f;
    private float maxPitch = 1f;
    private int startSpeed;
    private int fullSpeed = 1;
    private NssRaceCarWndNoise player;
    private bool running;

    public void SetParam(float minVolume, float maxVolume, float minPitch, float maxPitch, NssRaceCarWndNoise player, int startSpeed, int fullSpeed)
    {
        this.minVolume = minVolume;
        this.maxVolume = maxVolume;
        this.minPitch = minPitch;
        this.maxPitch = maxPitch;
        this.player = player;
        this.startSpeed = startSpeed;
        // Keeps the span at least 1 so the division in UpdateSpeed never divides by zero;
        // startSpeed 100 with fullSpeed 80 gives 101.
        this.fullSpeed = Mathf.Max(startSpeed + 1, fullSpeed);
    }

    public void StartNoise()
    {
        running = true;
        if (player != null)
        {
            // Silent until the first UpdateSpeed at or above startSpeed.
            player.SetVolume(0f);
            player.SetPitch(minPitch);
        }
    }

    public void StopNoise()
    {
        running = false;
        if (player != null)
        {
            player.Stop();
        }
        // The player is dropped, so SetParam must be called again before noise can play.
        player = null;
    }

    public void UpdateSpeed(int speed)
    {
        if (!running || player == null)
        {
            return;
        }
        if (speed < startSpeed)
        {
            player.Stop();
            return;
        }
        // With start 100 and full 200, speed 150 gives t 0.5: volume and pitch halfway; above 200
        // they stay at max.
        float t = Mathf.Clamp01((float)(speed - startSpeed) / (fullSpeed - startSpeed));
        player.SetVolume(Mathf.Lerp(minVolume, maxVolume, t));
        player.SetPitch(Mathf.Lerp(minPitch, maxPitch, t));
        player.Play();
    }
}
