/*
 * Shows a single popup for choosing normal, relay or star practice racing, kept in the static
 * m_Current. Create destroys any earlier popup, loads the prefab under the UI camera and greys out
 * the relay and star buttons whose close tags are set. Each choice closes the popup first, then
 * sets the start mode and race mode and either changes the garage UI state or requests a game
 * start.
 */
using UnityEngine;

public class MenuGetVehicleFrag : MonoBehaviour
{
	public GameObject m_goButtonRelay;
	public UISlicedSprite m_ButtonRelayBG;

	public GameObject m_goButtonStar;
	public UISlicedSprite m_ButtonStarBG;

	/// <summary>
	/// The one live popup; ReleaseObject destroys it and sets it back to null.
	/// </summary>
	private static MenuGetVehicleFrag m_Current;

	public static MenuGetVehicleFrag Create( )
	{
		ReleaseObject( );

		GameObject go = Instantiate( Resources.Load( "UI/Normal/MenuGetVehicleFrag" ) ) as GameObject;
		GameObject goUICamera = ssGame.UICamera.gameObject;
		if( goUICamera != null )
		{
			// After parenting, the local transform is reset, keeping only a z offset of -17.
			go.transform.parent = goUICamera.transform;
			go.transform.localPosition = new Vector3( 0, 0, -17 );
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}

		MenuGetVehicleFrag menu = go.GetComponent<MenuGetVehicleFrag>( );
		m_Current = menu;

		// If the prefab has no MenuGetVehicleFrag component, the button refresh is skipped and
		// null is returned.
		if( null != m_Current )
		{
			m_Current.RefreshButtonState();
		}

		return menu;
	}

	void RefreshButtonState()
	{
		// Buttons are only ever disabled here; each Create makes a fresh prefab, so the enabled
		// state comes from the prefab.
		if( ssUtil.CheckCloseTag( Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_STARPRACTICE ) )
		{
			m_ButtonStarBG.spriteName = "GarageExc_BtnMode3Grey";
			m_goButtonStar.GetComponent<UIButton>().isEnabled = false;
		}
		if( ssUtil.CheckCloseTag( Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_RELAYPRACTICE ) )
		{
			m_ButtonRelayBG.spriteName = "GarageExc_BtnMode2Grey";
			m_goButtonRelay.GetComponent<UIButton>().isEnabled = false;
		}
	}

	public static void ReleaseObject( )
	{
		if( m_Current != null )
		{
			Destroy( m_Current.gameObject );
			m_Current = null;
		}
	}

	void OnClose()
	{
		ReleaseObject( );
	}

	void OnNormal()
	{
		OnClose();

		Garage.Instance.SetValidCar();
		ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
		ssPlayerInfo.m_RaceMode = Protocol.GameMode.ENMGAMEMODE_NORMALMATCH_SINGLE;
		// Tells the car choice screen where its back action returns and which state it moves to
		// next.
		MenuChooseCar.m_BackTo = ViewGarage.UIState.GAME_MODE_SELECT;
		MenuChooseCar.m_Goto = ViewGarage.UIState.SHOP;
		ViewGarage.Instance.SetUIState( ViewGarage.UIState.CHOOSE_CAR );
	}

	void OnRelay()
	{
		OnClose();

		Garage.Instance.SetValidCar();
		ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
		ssPlayerInfo.m_RaceMode = Protocol.GameMode.ENMGAMEMODE_RELAY_SINGLE;
		ViewGarage.Instance.SetUIState( ViewGarage.UIState.VEHICLE_TEAM );
	}

	void OnStar()
	{
		OnClose();

		// Star practice skips the car choice screen and requests the game start directly.
		ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
		ssPlayerInfo.m_RaceMode = Protocol.GameMode.ENMGAMEMODE_STARPRACTICE_SINGLE;
		Garage.Instance.SetValidCar();
		ssGameData.RequestStartGame();
	}

}
