/*
 * Shows a turbo button with the player's turbo item count and spends one item per accepted click.
 * Awake registers the singleton and starts hidden, and TryActiveTurboUI shows the button only for
 * a positive count.
 */
using UnityEngine;

public class GameUITurbo : MonoBehaviour 
{
	private static GameUITurbo SingletonInstance = null;
    public static GameUITurbo Instance
    {
        get{return SingletonInstance;}
    }

    public UILabel turboCount = null;
	
	private void Awake()
	{
		SingletonInstance = this;
		
		gameObject.SetActiveRecursively(false);
		int turbo_num = ssPlayerInfo.Instance.GetItemCount((uint)SY_ITEM_ID.SIID_TURBO);
		if(turbo_num > 0)
		{
			turboCount.text = turbo_num.ToString();
		}
	}
	
	public bool TryActiveTurboUI()
	{
		int nTurboCount = ssPlayerInfo.Instance.GetItemCount((uint)SY_ITEM_ID.SIID_TURBO);
		if(nTurboCount > 0)
		{
			gameObject.SetActiveRecursively(true);
			turboCount.text = nTurboCount.ToString();
			return true;
		}
		gameObject.SetActiveRecursively(false);
		
		return false;
	}
	
	private void OnClick()
	{
		TurboBuffer Turbo = ssGameWorld.Instance.BufferMgr.GetBufferItem(EBufferType.EBT_TURBO) as TurboBuffer;
		// An item is used only when turbo is inactive and the vehicle has gas; the refresh hides
		// the button once the last item is spent.
		if(!Turbo.Active && ssPlayerVehicle.Instance.HasGas)
		{
			ssPlayerInfo.Instance.UseItem((uint)SY_ITEM_ID.SIID_TURBO);
			TryActiveTurboUI();
		}
	}
	
}
