using UnityEngine;

/// <summary>
/// Turns the car's speed into engine sound: the speed range up to the top speed is split evenly
/// into the gears, the engine revs from idle to red line within each gear, and a gear change plays
/// the shift sound. Full load (scraping a wall) and drifting keep the revs high. One resolver
/// serves the player's car.
/// </summary>
public class EnginePitchResolver
{
    private const float IdlePitch = 0.8f;
    private const float RedLinePitch = 1.8f;
    private const float FullLoadRpm = 0.85f;
    private const float DriftRpm = 0.75f;
    // Share of the gap to the target revs closed per second.
    private const float RevResponse = 8f;

    private static EnginePitchResolver instance;

    public static EnginePitchResolver Instance()
    {
        if (instance == null)
        {
            instance = new EnginePitchResolver();
        }
        return instance;
    }

    private int topSpeed = 1;
    private int gearCount = 1;
    private NssRaceCarEngingPitch player;
    private bool running;
    private bool loadFull;
    private bool driftMode;
    private int speed;
    private int gear = -1;
    private float rpm;

    public void SetParams(int topSpeed, int gearCount, NssRaceCarEngingPitch player)
    {
        this.topSpeed = Mathf.Max(1, topSpeed);
        this.gearCount = Mathf.Max(1, gearCount);
        this.player = player;
    }

    public void Start()
    {
        running = true;
        gear = -1;
        rpm = 0f;
        Resolve(0f, true);
    }

    public void Stop()
    {
        running = false;
        if (player != null)
        {
            player.Stop();
        }
        player = null;
        gear = -1;
    }

    public void SetEngineLoadFull(bool full)
    {
        loadFull = full;
    }

    public void SetDriftMode(bool drift)
    {
        driftMode = drift;
    }

    public void UpdateSpeed(int value)
    {
        speed = Mathf.Max(0, value);
    }

    public void Update(float deltaTime)
    {
        if (running)
        {
            Resolve(deltaTime, false);
        }
    }

    private void Resolve(float deltaTime, bool snap)
    {
        float band = (float)topSpeed / gearCount;
        int newGear = Mathf.Clamp((int)(speed / band), 0, gearCount - 1);
        float targetRpm = Mathf.Clamp01((speed - newGear * band) / band);
        if (loadFull)
        {
            targetRpm = Mathf.Max(targetRpm, FullLoadRpm);
        }
        if (driftMode)
        {
            targetRpm = Mathf.Max(targetRpm, DriftRpm);
        }

        if (newGear != gear)
        {
            if (gear >= 0 && newGear > gear && player != null)
            {
                player.PlayGearShift();
            }
            gear = newGear;
            if (player != null)
            {
                player.Play(gear);
            }
            // A new gear starts from its own revs rather than sliding down from the last gear's.
            snap = true;
        }

        rpm = snap ? targetRpm : Mathf.Lerp(rpm, targetRpm, Mathf.Clamp01(RevResponse * deltaTime));
        if (player != null)
        {
            player.SetPitch(Mathf.Lerp(IdlePitch, RedLinePitch, rpm));
        }
    }
}
