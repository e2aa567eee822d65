/*
 * Abstract base for graphics quality selectors. It starts at the middle quality level and provides
 * empty hooks for initialisation, ticks, app pause and game mode changes.
 */
using SSRes;

public abstract class ssGFXQualitySelector : UnityEngine.MonoBehaviour
{
	public virtual ssGFXQuality.EQualityLevel InitQuality
	{
		get
		{
			return ssGFXQuality.EQualityLevel.QL_Middle;
		}
	}
	
	public virtual void Initialize()
	{
	}

	public virtual void Tick()
	{
	}

	public virtual void OnAppPause( bool bPause )
	{
	}
	
	public virtual void OnEnterGameMode()
	{
	}
	
	public virtual void OnExitGameMode( ssGFXQuality.Settings curSettings )
	{
	}
};
