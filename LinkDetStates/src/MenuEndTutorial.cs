/*
 * Has an empty rebuild; ending the tutorial unloads voices and effects and opens the garage home
 * screen.
 */
using UnityEngine;

public class MenuEndTutorial : MenuComponent<MenuEndTutorial>
{
	public override void RebuildWidget()
    {
	}
	
	void OnEndTutorial()
	{
		ViewGarage.m_CurrentUIState = ViewGarage.UIState.HOME;

        ssAudioManager.Instance.UnLoadVoicesAndEffects();
        
		ssSceneLoader.LoadGarageScene(null);
	}
}
