/*
 * Shows one vehicle entry in a relay-team picker. The entry has the car's name, icon, a class
 * badge built from its type and rate, and either an assist tip or its combat value. It also has a
 * slot check with a location badge and a background that reflects the car's state. Init reads the
 * car from the player profile; a car not found there only has its ID stored. RefreshCheckState can
 * be called again later to re-sync the slot marks, and it always finishes by updating the
 * background.
 */
using UnityEngine;
using Protocol;
using SSRes;

public class ItemVehicleRelay : MonoBehaviour
{
	public UILabel m_labelName;
	public UISprite m_spriteCarIcon;
	public UILabel m_labelDesc;
	public UISprite m_spriteClass;
	public GameObject m_check;
	public GameObject m_GreyBG;
	public GameObject m_LightBG;
	public GameObject m_DisableBG;
	public GameObject m_Location;
	public GameObject m_Enhance;

	public uint m_carID = 0;
	public byte m_curRate = 0;

	public void Init(uint id)
	{
		m_carID = id;
		if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey (m_carID))
		{
			VehicleParam car = ssPlayerProfile.Instance.m_VehicleData [m_carID];
			m_labelName.text = StringUtility.UTF8BytesToString (ref car.szName);
			m_spriteCarIcon.spriteName = id.ToString ();
			m_spriteCarIcon.MakePixelPerfect();
			m_curRate = (byte)car.chRate;
			VEHICLE_TYPE type = (VEHICLE_TYPE)car.bVehicleType;
			// Racing and tank types get their own badge prefix, e.g. a racing car of rate 3 gives
			// FriendClassR3.
			if (type == VEHICLE_TYPE.VEHICLE_RACING)
				m_spriteClass.spriteName = "FriendClassR" + m_curRate.ToString();
			else if (type == VEHICLE_TYPE.VEHICLE_TANK)
				m_spriteClass.spriteName = "FriendClassT" + m_curRate.ToString();
			else
				m_spriteClass.spriteName = "FriendClass" + m_curRate.ToString();

			// Assist cars hide the combat value and show a tip; other cars show combat and hide
			// the description.
			if( ssVehicleRelayData.IsAssistCar( id ) )
			{
				m_Enhance.SetActiveRecursively( false );
				m_labelDesc.text = Localization.instance.Get( "AssistCarTip" );
			}
			else
			{
				m_Enhance.transform.Find("Enhance").GetComponent<UILabel> ().text = ssVehicleRelayData.GetCarCombat (id).ToString();
				m_labelDesc.gameObject.SetActiveRecursively( false );
			}
			RefreshCheckState();
		}
	}

	public void RefreshCheckState()
	{
		// A slotted car shows its location badge, e.g. location 2 gives TeamRelay_2.
		if( !ssVehicleRelayData.IsCarInSlot( m_carID ) )
		{
			m_check.SetActiveRecursively(false);
			m_Location.SetActiveRecursively(false);
		}
		else
		{
			m_check.SetActiveRecursively(true);
			m_Location.SetActiveRecursively(true);
			m_Location.transform.Find("Locate").GetComponent<UISlicedSprite> ().spriteName = "TeamRelay_" + ssVehicleRelayData.GetCarLocation(m_carID).ToString();
		}
		RefreshCarItemBackGround();
	}

	/// <summary>
	/// Activates exactly one of three backgrounds. Disabled takes priority, then selected (light);
	/// otherwise grey is shown.
	/// </summary>
	private void RefreshCarItemBackGround()
	{
		if( IsCarItemDisabled() )
		{
			m_DisableBG.SetActiveRecursively(true);
			m_GreyBG.SetActiveRecursively(false);
			m_LightBG.SetActiveRecursively(false);
		}
		else
		{
			if( ssVehicleRelayData.IsCarSlotSelected( m_carID ) )
			{
				m_DisableBG.SetActiveRecursively(false);
				m_GreyBG.SetActiveRecursively(false);
				m_LightBG.SetActiveRecursively(true);
			}
			else
			{
				m_DisableBG.SetActiveRecursively(false);
				m_GreyBG.SetActiveRecursively(true);
				m_LightBG.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// True only for a car found in the profile that is not an assist car and whose rate or combat
	/// value falls below the relay mode's minimums. Unknown cars count as enabled.
	/// </summary>
	private bool IsCarItemDisabled()
	{
		if( ssPlayerProfile.Instance.m_VehicleData.ContainsKey (m_carID) )
		{
			VehicleParam car = ssPlayerProfile.Instance.m_VehicleData [m_carID];
			if( !ssVehicleRelayData.IsAssistCar( m_carID ) )
			{
				if( (byte)car.chRate < ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarLowRate || ssVehicleRelayData.GetCarCombat( m_carID ) < ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.dwCarLowCombatValue )
				{
					return true;
				}
			}
		}
		return false;
	}
	public void Reset()
	{
	}
}
