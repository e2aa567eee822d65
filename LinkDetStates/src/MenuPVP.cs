/*
 * Builds a list of friend-challenge rows from ssPvpData.m_FriendChallengeList, pairing each entry
 * with its friend record in ssFriendData.m_FriendList. Each row is a two-sided card showing
 * portrait, name, score, gender, car icon and car class, filled in one of three layouts chosen by
 * bInfoType. RebuildWidget destroys the rows tracked in m_ItemList, clones a prefab under m_Grid
 * for each challenge, and names each clone by its list index. Button clicks are sent back to this
 * GameObject, and OnResult parses that row name back into an index to find the same entry, so the
 * challenge list must not change between a rebuild and a click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Protocol;

public class MenuPVP : MenuComponent<MenuPVP>
{
	/// <summary>
	/// Parent of every row; Reposition lays the rows out once all are added.
	/// </summary>
	public UIGrid m_Grid;
	
	/// <summary>
	/// Rows created by the last RebuildWidget, kept so the next rebuild can destroy them first;
	/// without this, rows from earlier rebuilds would stay in the grid.
	/// </summary>
	private List<GameObject> m_ItemList = new List<GameObject>();
	
	public override void RebuildWidget()
	{
		foreach( GameObject oldItem in m_ItemList )
		{
			NGUITools.Destroy( oldItem );
		}
		m_ItemList.Clear();
		
		// Loaded once per rebuild and cloned for each row that is shown.
		GameObject prefab_item = Resources.Load( "UI/Normal/ItemPVP2" ) as GameObject;
		GameObject item = null;

		//add to grid
		for( int i = 0;i<ssPvpData.m_FriendChallengeList.Count ;i++ )
		{
			Protocol.STFriendChallengeInfo challengeInfo = ssPvpData.m_FriendChallengeList[i];
			UInt32 friendUID = challengeInfo.dwFriendUID;
			
			// Challenges from anyone not in the friend list are skipped, because the row needs the
			// friend's name and gender. The index still advances, so names can have gaps (entry 1
			// skipped gives rows named 0 and 2), but each name still equals its list position.
			if( !ssFriendData.m_FriendList.ContainsKey( friendUID ) )
			{
				continue;
			}

			Protocol.PlayerVisibleBaseInfoForFriendList friendInfo = ssFriendData.m_FriendList[friendUID];
			
			item = GameObject.Instantiate(prefab_item) as GameObject;
			// OnResult later parses this name to find the challenge again.
			item.name = i.ToString();
			
			// Parenting under the grid and then resetting scale and position keeps the clone at
			// unit size inside the grid; Reposition assigns its final place.
			item.transform.parent = m_Grid.transform;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			
			// The prefab must contain every one of these child paths, since each lookup is
			// dereferenced straight away.
			GameObject buttonPVP = item.transform.FindChild("ButtonPVP").gameObject;
			GameObject vs = item.transform.FindChild("VS").gameObject;
			
			UITexture leftHeadIcon = item.transform.FindChild("Left/Portrait").gameObject.GetComponent<UITexture>();
			UITexture rightHeadIcon= item.transform.FindChild("Right/Portrait").gameObject.GetComponent<UITexture>();
			
			UILabel nameLeft = item.transform.FindChild("Left/Name").gameObject.GetComponent<UILabel>();
			UILabel nameRight = item.transform.FindChild("Right/Name").gameObject.GetComponent<UILabel>();
			
			UILabel scoreLeft = item.transform.FindChild("Left/Score").gameObject.GetComponent<UILabel>();
			UILabel scoreRight = item.transform.FindChild("Right/Score").gameObject.GetComponent<UILabel>();
			UILabel nonScoreRight = item.transform.FindChild("Right/NonScore").gameObject.GetComponent<UILabel>();
			
			UISprite carIconLeft = item.transform.FindChild("Left/CarIcon").GetComponent<UISprite>();
			UISprite carIconRight = item.transform.FindChild("Right/CarIcon").GetComponent<UISprite>();
			
			UISprite carClassLeft = item.transform.FindChild("Left/CarClass").GetComponent<UISprite>();
			UISprite carClassRight = item.transform.FindChild("Right/CarClass").GetComponent<UISprite>();
			
			UISprite sexLeft = item.transform.FindChild("Left/Sex").GetComponent<UISprite>();
			UISprite sexRight = item.transform.FindChild("Right/Sex").GetComponent<UISprite>();
			
			// Type 0 puts the local player on the left with stMyData's score and car. The friend's
			// side shows the localized PVPSelf text instead of a score, and both the friend's car
			// class and the button are hidden.
			if( challengeInfo.bInfoType == 0 )
			{
				ssNetTextureMgr.Instance.GetPortraitByID( ssPlayerInfo.ID , ref leftHeadIcon );
				ssNetTextureMgr.Instance.GetPortraitByID( friendUID , ref rightHeadIcon );
				
				scoreLeft.text = challengeInfo.stData.stMyData.dwScore.ToString();
				
				scoreRight.gameObject.SetActiveRecursively(false);
				nonScoreRight.text = Localization.instance.Get("PVPSelf");
				
				// Both names are shortened by ShortName with a limit of 6; the friend's name
				// arrives as UTF-8 bytes and is decoded first.
				nameLeft.text = ssUtil.ShortName( ssPlayerInfo.NickName , 6 );
				nameRight.text = ssUtil.ShortName( StringUtility.UTF8BytesToString( ref friendInfo.szName ), 6 );
				
				// Any value other than male or female, including a byte cast to GENDER that
				// matches neither, shows IconUnknown.
				Protocol.GENDER sex;
				sex = ssPlayerInfo.Gender;
				if( sex == Protocol.GENDER.GENDER_MALE )
				{
					sexLeft.spriteName ="IconMale";
				}
				else if( sex == Protocol.GENDER.GENDER_FEMALE )
				{
					sexLeft.spriteName ="IconFemale";
				}
				else
				{
					sexLeft.spriteName ="IconUnknown";
				}
				
				sex = (Protocol.GENDER)friendInfo.bGender;
				if( sex == Protocol.GENDER.GENDER_MALE )
				{
					sexRight.spriteName ="IconMale";
				}
				else if( sex == Protocol.GENDER.GENDER_FEMALE )
				{
					sexRight.spriteName ="IconFemale";
				}
				else
				{
					sexRight.spriteName ="IconUnknown";
				}
				
				UInt32 vehicleID = challengeInfo.stData.stMyData.dwVehicleID;
				// The car icon sprite is named after the vehicle ID itself and is set only when
				// m_ThingData has that ID; otherwise the prefab's sprite stays.
				if( ssPlayerProfile.Instance.m_ThingData.ContainsKey( vehicleID ) )
				{
					carIconLeft.spriteName = vehicleID.ToString();
					carIconLeft.MakePixelPerfect();
				}
				
				// The class sprite is FriendClass plus the rate, with an R inserted for drift
				// vehicles and a T for VEHICLE_TYPE_BREAK. For example, rate 3 on a drift car
				// gives FriendClassR3, and rate 3 on any other type gives FriendClass3.
				sbyte rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleID].chRate;
				Protocol.VEHICLE_TYPE vehicleType = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleID].bVehicleType;
				string carClassSpirteName = "FriendClass" + rate;
				if( vehicleType == VEHICLE_TYPE.VEHICLE_TYPE_DRIFT )
				{
					carClassSpirteName = "FriendClassR" + rate;
				}
				else if( vehicleType == VEHICLE_TYPE.VEHICLE_TYPE_BREAK )
				{
					carClassSpirteName = "FriendClassT" + rate;
				}
				carClassLeft.spriteName = carClassSpirteName;
				
				carClassRight.gameObject.SetActiveRecursively(false);
				
				buttonPVP.SetActiveRecursively(false);
			}
			else if( challengeInfo.bInfoType == 1 ) //Friend
			{
				// Type 1 mirrors type 0: the friend is on the left with stFriendData's score and
				// car, and the local player is on the right with no score. The VS marker is hidden
				// but the button stays visible, and OnResult treats type 1 as the start of a PVP
				// setup.
				ssNetTextureMgr.Instance.GetPortraitByID( friendUID , ref leftHeadIcon );
				ssNetTextureMgr.Instance.GetPortraitByID( ssPlayerInfo.ID , ref rightHeadIcon );
				
				scoreLeft.text = challengeInfo.stData.stFriendData.dwScore.ToString();
				
				scoreRight.gameObject.SetActiveRecursively(false);
				
				nameLeft.text = ssUtil.ShortName( StringUtility.UTF8BytesToString( ref friendInfo.szName ), 6 );
				nameRight.text = ssUtil.ShortName( ssPlayerInfo.NickName , 6 );
				
				Protocol.GENDER sex;
				sex = (Protocol.GENDER)friendInfo.bGender;
				if( sex == Protocol.GENDER.GENDER_MALE )
				{
					sexLeft.spriteName ="IconMale";
				}
				else if( sex == Protocol.GENDER.GENDER_FEMALE )
				{
					sexLeft.spriteName ="IconFemale";
				}
				else
				{
					sexLeft.spriteName ="IconUnknown";
				}
				
				sex = ssPlayerInfo.Gender;
				if( sex == Protocol.GENDER.GENDER_MALE )
				{
					sexRight.spriteName ="IconMale";
				}
				else if( sex == Protocol.GENDER.GENDER_FEMALE )
				{
					sexRight.spriteName ="IconFemale";
				}
				else
				{
					sexRight.spriteName ="IconUnknown";
				}
				
				UInt32 vehicleID = challengeInfo.stData.stFriendData.dwVehicleID;
				if( ssPlayerProfile.Instance.m_ThingData.ContainsKey( vehicleID ) )
				{
					carIconLeft.spriteName = vehicleID.ToString();
					carIconLeft.MakePixelPerfect();
				}
				
				sbyte rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleID].chRate;
				Protocol.VEHICLE_TYPE vehicleType = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleID].bVehicleType;
				string carClassSpirteName = "FriendClass" + rate;
				if( vehicleType == VEHICLE_TYPE.VEHICLE_TYPE_DRIFT )
				{
					carClassSpirteName = "FriendClassR" + rate;
				}
				else if( vehicleType == VEHICLE_TYPE.VEHICLE_TYPE_BREAK )
				{
					carClassSpirteName = "FriendClassT" + rate;
				}
				carClassLeft.spriteName = carClassSpirteName;
				
				carClassRight.gameObject.SetActiveRecursively(false);
				
				vs.SetActiveRecursively(false);
			}
			else
			{
				// Any other bInfoType is shown as a finished result. Both scores and both cars
				// come from stResult.stResultInfo, the placeholder text is hidden, and the button
				// turns yellow with a label from the local player's side.
				ssNetTextureMgr.Instance.GetPortraitByID( ssPlayerInfo.ID , ref leftHeadIcon );
				ssNetTextureMgr.Instance.GetPortraitByID( friendUID , ref rightHeadIcon );
				
				scoreLeft.text	= challengeInfo.stData.stResult.stResultInfo.stMyInfo.dwScore.ToString();
				scoreRight.text	= challengeInfo.stData.stResult.stResultInfo.stFriendInfo.dwScore.ToString();
				
				nonScoreRight.gameObject.SetActiveRecursively(false);
				
				nameLeft.text = ssUtil.ShortName( ssPlayerInfo.NickName, 6 );
				nameRight.text = ssUtil.ShortName( StringUtility.UTF8BytesToString( ref friendInfo.szName ), 6 );
				
				Protocol.GENDER sex;
				sex = ssPlayerInfo.Gender;
				if( sex == Protocol.GENDER.GENDER_MALE )
				{
					sexLeft.spriteName ="IconMale";
				}
				else if( sex == Protocol.GENDER.GENDER_FEMALE )
				{
					sexLeft.spriteName ="IconFemale";
				}
				else
				{
					sexLeft.spriteName ="IconUnknown";
				}
				
				sex = (Protocol.GENDER)friendInfo.bGender;
				if( sex == Protocol.GENDER.GENDER_MALE )
				{
					sexRight.spriteName ="IconMale";
				}
				else if( sex == Protocol.GENDER.GENDER_FEMALE )
				{
					sexRight.spriteName ="IconFemale";
				}
				else
				{
					sexRight.spriteName ="IconUnknown";
				}
				
				UInt32 vehicleIDLeft = challengeInfo.stData.stResult.stResultInfo.stMyInfo.dwVehicleID;
				if( ssPlayerProfile.Instance.m_ThingData.ContainsKey( vehicleIDLeft ) )
				{
					carIconLeft.spriteName = vehicleIDLeft.ToString();
					carIconLeft.MakePixelPerfect();
				}
				
				sbyte rateLeft = ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleIDLeft].chRate;
				Protocol.VEHICLE_TYPE vehicleTypeLeft = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleIDLeft].bVehicleType;
				string carClassSpirteNameLeft = "FriendClass" + rateLeft;
				if( vehicleTypeLeft == VEHICLE_TYPE.VEHICLE_TYPE_DRIFT )
				{
					carClassSpirteNameLeft = "FriendClassR" + rateLeft;
				}
				else if( vehicleTypeLeft == VEHICLE_TYPE.VEHICLE_TYPE_BREAK )
				{
					carClassSpirteNameLeft = "FriendClassT" + rateLeft;
				}
				carClassLeft.spriteName = carClassSpirteNameLeft;
				
				UInt32 vehicleIDRight = challengeInfo.stData.stResult.stResultInfo.stFriendInfo.dwVehicleID;
				if( ssPlayerProfile.Instance.m_ThingData.ContainsKey( vehicleIDRight ) )
				{
					carIconRight.spriteName = vehicleIDRight.ToString();
					carIconRight.MakePixelPerfect();
				}

				sbyte rateRight = ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleIDRight].chRate;
				Protocol.VEHICLE_TYPE vehicleTypeRight = (Protocol.VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[vehicleIDRight].bVehicleType;
				string carClassSpirteNameRight = "FriendClass" + rateRight;
				if( vehicleTypeRight == VEHICLE_TYPE.VEHICLE_TYPE_DRIFT )
				{
					carClassSpirteNameRight = "FriendClassR" + rateRight;
				}
				else if( vehicleTypeRight == VEHICLE_TYPE.VEHICLE_TYPE_BREAK )
				{
					carClassSpirteNameRight = "FriendClassT" + rateRight;
				}
				carClassRight.spriteName = carClassSpirteNameRight;
				
				vs.SetActiveRecursively(false);
				
				UISprite pvpButtonBackground = item.transform.FindChild("ButtonPVP/Background").GetComponent<UISprite>();
				UILabel pvpButtonLabel = item.transform.FindChild("ButtonPVP/Label").GetComponent<UILabel>();
				
				pvpButtonBackground.spriteName ="ButtonCommonYellow";
				
				// Only bWin equal to 1 counts as a win; every other value shows the loser label.
				if( challengeInfo.stData.stResult.stResultInfo.bWin == 1 )
				{
					//Winner
					pvpButtonLabel.text = Localization.instance.Get("PVPWinner");
				}
				else
				{
					//Loser
					pvpButtonLabel.text = Localization.instance.Get("PVPLoser");
				}
			}
			// Clicks on this row's button go to this GameObject, and its handlers receive the
			// button as sender; the button's parent is the row named by index.
			buttonPVP.GetComponent<UIButtonMessage>().target = gameObject;
			
			m_ItemList.Add( item );
		}
		// Lays out all new rows in one pass after the loop.
		m_Grid.Reposition();
	}
	
	
	#region Main Button
	/// <summary>
	/// Recovers the challenge by parsing the sender's parent name, which RebuildWidget set to the
	/// list index. Type 1 stores the friend as the PVP opponent and opens car selection, with back
	/// set to WORLD_PVP_FRIEND and forward to SHOP. Type 2 asks ssPvpData to delete that entry by
	/// index, and every other type does nothing.
	/// </summary>
	private void OnResult( GameObject sender )
	{
		Protocol.STFriendChallengeInfo challengeInfo = ssPvpData.m_FriendChallengeList[Int32.Parse(sender.transform.parent.name)];
		if( challengeInfo.bInfoType == 1 )
		{
			UInt32 friendUID = challengeInfo.dwFriendUID;
			// A row exists only if this friend was in the friend list at rebuild time.
			ssPvpData.SetPvpInfo( Protocol.GameMode.MODE_PVP , ssFriendData.m_FriendList[friendUID] );
			
			ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
			MenuChooseCar.m_BackTo 	= ViewGarage.UIState.WORLD_PVP_FRIEND;
			MenuChooseCar.m_Goto 	= ViewGarage.UIState.SHOP;
			ViewGarage.Instance.SetUIState( ViewGarage.UIState.CHOOSE_CAR );
		}
		else if( challengeInfo.bInfoType == 2 )
		{
			ssPvpData.RequestDeleteChallengeInfo( Int32.Parse(sender.transform.parent.name) );
		}
	}
	
	private void OnPVP( GameObject sender )
	{
	}
	#endregion

	/// <summary>
	/// Row for DelayRemoveItem to remove; it must be assigned before that method runs.
	/// </summary>
	private GameObject removeItem;
	private void DelayRemoveItem()
	{
		// Unity's Destroy takes effect only at the end of the frame. Detaching the row first keeps
		// it out of the Reposition that follows, and the draggable panel's scale is then set to
		// (0,1,0).
		removeItem.transform.parent = null;
		UnityEngine.Object.Destroy(removeItem);
		m_Grid.Reposition();
		m_Grid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().scale = new Vector3(0,1,0);
	}
	
	#region Close button hander
	private void OnClose()
	{
		// Closing the menu returns the garage to its HOME state.
		ViewGarage.Instance.SetUIState( ViewGarage.UIState.HOME );
	}
	#endregion
}
