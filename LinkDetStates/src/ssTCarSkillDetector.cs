using UnityEngine;

/// <summary>
/// Base of the detectors a transform car's skills use to look for targets. Once started, Detect
/// runs every detectInterval seconds (every frame for 0) while not paused. The car reports its
/// form changes, which the detectors use to decide whether their skill could fire.
/// </summary>
public abstract class ssTCarSkillDetector : MonoBehaviour
{
    protected ssVehicle owner;
    protected float detectInterval;
    protected bool bInFlyMode;
    protected bool bInRobotForm;

    private bool bStarted;
    private bool bPaused;
    private float timer;

    public bool IsPaused
    {
        get { return bPaused; }
    }

    public virtual void StartDetect(ssVehicle vehicle, float interval = 0f)
    {
        owner = vehicle;
        detectInterval = Mathf.Max(0f, interval);
        bInFlyMode = vehicle != null && vehicle.FlyStatus;
        bInRobotForm = vehicle != null && vehicle.bRobotForm;
        bStarted = true;
        bPaused = false;
        timer = 0f;
    }

    public virtual void Pause()
    {
        bPaused = true;
    }

    public virtual void Resume()
    {
        bPaused = false;
        timer = 0f;
    }

    public virtual void OnEnterFlyMode()
    {
        bInFlyMode = true;
    }

    public virtual void OnExitFlyMode()
    {
        bInFlyMode = false;
    }

    public virtual void OnTransformCarToRobot()
    {
        bInRobotForm = true;
    }

    public virtual void OnTransformRobotToCar()
    {
        bInRobotForm = false;
    }

    protected virtual void Update()
    {
        if (!bStarted || bPaused || owner == null)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= detectInterval)
        {
            timer = 0f;
            Detect();
        }
    }

    protected abstract void Detect();
}
