/*
 * Passes camera shake, start-effect and time-scale requests to shared game singletons. The looping
 * fly shake is skipped in award levels, and it is stopped with a 0.4 fade when this component is
 * disabled outside the garage Home state. Time scale changes apply only when no item-race manager
 * exists and the game is not paused.
 */
using UnityEngine;

public class FlyCamShake : MonoBehaviour {

    public FlyCamShake()
    {
    }
    public void PlayStartShake(string animName = "Explosion_Shake")
    {
        ssGameWorld.Instance.PlayCameraAnim(animName, 1.0f);
    }

    public void PlayFlyShake()
    {
        if (AwardLevelMgr.bInAwardLevelState)
        {
            return;
        }
        ssGameWorld.Instance.PlayCamShake(true, "Fly_Shake01", 1.0f);
    }

    public void StopFlyShake()
    {
        // This check lets the stop call run safely while the game world singleton is being torn
        // down.
        if (ssGameWorld.Instance)
        {
            ssGameWorld.Instance.PlayCamShake(false, "Fly_Shake01", 0.4f);
        }
    }
    public void SetFlyTimeScale(float Scale)
    {
        if (!irItemRaceManager.Instance
            && !ssGame.Paused)
        {
            ssUtil.SetGameTimeScale(Scale);
        }
    }

    public void StartEffect()
    {
        ssPlayerVehicle.Instance.PlayStartEffect();
    }
    public void OnDisable()
    {
        if (ViewGarage.m_CurrentUIState != ViewGarage.UIState.Home && ssGameWorld.Instance != null)
        {
            StopFlyShake();
        }
    }
    
}
