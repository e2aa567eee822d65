/*
 * Shows the end-of-match screen for a two-player race and fills a side-by-side comparison of the
 * local player and the opponent from the shared static ssPvpData.m_PvpInfo. RebuildWidget decides
 * when that comparison appears. In PK mode a winner banner is shown first and ShowResultPanel runs
 * three seconds later through Invoke; in every other mode it runs at once. The notify button sends
 * a challenge or revenge tip to a friend and then disables itself. The three back buttons share
 * PressEndGame, which unpauses the game, records the target garage state and loads the garage
 * scene after a short delay.
 */
using UnityEngine;

public class MenuEndPVP : MenuComponent<MenuEndPVP>
{
	private const string KEYPREFIX = "TipPvP_";
	
	public GameObject m_Panel;
	
	public GameObject m_Win;
	public GameObject m_Lost;
	
	public UILabel m_Winner;
	
	public GameObject m_ShareFriendButton;
	
	public UITexture Portrait1;
	public UILabel Score1;
	public UILabel Gold1;
	public UILabel Name1;
    public UISprite CarIcon1;
    public UISprite CarClass1;
    public UILabel m_CarName1;
	public UISprite Racer1;
	public UISprite m_WinFlag1;
	
	public UITexture Portrait2;
	public UILabel Score2;
	public UILabel Gold2;
	public UILabel Name2;
    public UISprite CarIcon2;
    public UISprite CarClass2;
    public UILabel m_CarName2;
	public UISprite Racer2;
	public UISprite m_WinFlag2;
	
	public GameObject m_WaitOther;
	
	public GameObject m_NotifyFriend;
	
	public UILabel tip;
	
	private bool bPressedEnd;
	
	public float CloseTime = 3.0f;
	
	void Awake()
	{
	}
	
	/// <summary>
	/// Hiding both banners before showing the panel lets the PK banner chosen by RebuildWidget give
	/// way to the comparison. Both cars are looked up in the local player's own m_VehicleData by
	/// car ID, so the opponent's car ID must also resolve there.
	/// </summary>
	void ShowResultPanel()
	{
		m_Lost.SetActiveRecursively(false);
		m_Win.SetActiveRecursively(false);
		m_Panel.SetActiveRecursively(true);
		
		ssPvpData.PvpInfo Result = ssPvpData.m_PvpInfo;
		ssNetTextureMgr.Instance.GetPortraitByID(Result.m_SelfID, ref Portrait1, true);
		Name1.text = ssUtil.ShortName(Result.m_SelfName, 6);
		Score1.text = Result.m_SelfScore.ToString();
        CarIcon1.spriteName = Result.m_SelfCarID.ToString();
        CarIcon1.MakePixelPerfect();

        SSRes.VehicleParam VehicleInfo = ssGame.Instance.m_PlayerProfile.m_VehicleData[Result.m_SelfCarID];
        sbyte ChRate = VehicleInfo.chRate;
        Protocol.VEHICLE_TYPE VehicleType = (Protocol.VEHICLE_TYPE)VehicleInfo.bVehicleType;
        // The class badge sprite is "FriendClass" plus the rate, with R or T inserted for race or
        // touring vehicles. For example, a touring car with chRate 3 gets "FriendClassT3", and any
        // other type keeps the plain "FriendClass3".
        string ClassName = "FriendClass" + ChRate;
        if (VehicleType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_RACE)
        {
            ClassName = "FriendClassR" + ChRate;
        }
        else if (VehicleType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_TOURING)
        {
            ClassName = "FriendClassT" + ChRate;
        }

        CarClass1.spriteName = ClassName;
        m_CarName1.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[Result.m_SelfCarID].szName);
	    Racer1.spriteName = "QuickRacer" + Result.m_SelfRacerID.ToString();
	    Racer1.MakePixelPerfect();
	    
	    // The opponent side repeats the same steps with the m_Othor fields, including the same
	    // badge naming rule.
	    ssNetTextureMgr.Instance.GetPortraitByID(Result.m_OthorID, ref Portrait2, true);
		Name2.text = ssUtil.ShortName(Result.m_OthorName, 6);
		Score2.text = Result.m_OthorScore.ToString();
        CarIcon2.spriteName = Result.m_OthorCarID.ToString();
        CarIcon2.MakePixelPerfect();
        VehicleInfo = ssGame.Instance.m_PlayerProfile.m_VehicleData[Result.m_OthorCarID];
        ChRate = VehicleInfo.chRate;
        VehicleType = (Protocol.VEHICLE_TYPE)VehicleInfo.bVehicleType;
        ClassName = "FriendClass" + ChRate;
        if (VehicleType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_RACE)
        {
            ClassName = "FriendClassR" + ChRate;
        }
        else if (VehicleType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_TOURING)
        {
            ClassName = "FriendClassT" + ChRate;
        }

        CarClass2.spriteName = ClassName;
        m_CarName2.text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_VehicleData[Result.m_OthorCarID].szName);
		Racer2.spriteName = "QuickRacer" + Result.m_OthorRacerID.ToString();
		Racer2.MakePixelPerfect();
		
		// The waiting indicator is off by default; only the friend-mode branch below turns it back
		// on.
		m_WaitOther.SetActiveRecursively(false);
		
		// In friend mode the opponent's score label is blanked, the notify button and waiting
		// indicator are shown, and both win flags are hidden.
		if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.GameMode_Friend)
		{
			ssNetTextureMgr.Instance.GetPortraitByID(Result.m_OthorID, ref Portrait2, true);
			Score2.text = string.Empty;
			
			m_NotifyFriend.SetActiveRecursively(true);
			m_WaitOther.SetActiveRecursively(true);
            m_WinFlag1.gameObject.SetActiveRecursively(false);
            m_WinFlag2.gameObject.SetActiveRecursively(false);
		}
		else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.GameMode_PK)
		{
			// Only a strictly higher own score marks the opponent's flag as PKLose and offers the
			// notify button. A tie falls to the else branch and marks the local player's flag.
			// This branch compares scores, while the banner in RebuildWidget reads m_Win.
			if (ssPvpData.m_PvpInfo.m_SelfScore > ssPvpData.m_PvpInfo.m_OthorScore)
			{
				m_NotifyFriend.SetActiveRecursively(true);
				m_WinFlag2.spriteName = "PKLose";
				m_WinFlag2.MakeSizePerfect();
			}
			else
			{
				m_NotifyFriend.SetActiveRecursively(false);
                m_WinFlag1.spriteName = "PKLose";
                m_WinFlag1.MakeSizePerfect();
			}
		}
		else
		{
			m_NotifyFriend.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Invoke finds ShowResultPanel by its name string, so renaming that method stops the delayed
	/// call without any compile error.
	/// </summary>
	public override void RebuildWidget()
	{
	    if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.GameMode_PK)
        {
            ssPvpData.PvpInfo Result = ssPvpData.m_PvpInfo;
			
            m_Panel.SetActiveRecursively(false);
            // The winner label gets the name of whichever side m_Win points to, and only the
            // opposite banner is hidden here; ShowResultPanel hides both when it runs.
            if (ssPvpData.m_PvpInfo.m_Win)
            {
                m_Winner.text = Result.m_SelfName;
                m_Lost.SetActiveRecursively(false);
            }
            else
            {
                m_Winner.text = Result.m_OthorName;
                m_Win.SetActiveRecursively(false);
            }
            
            Invoke("ShowResultPanel", 3.0f);
	    }
	    else
        {
            ShowResultPanel();
        }   
	}
	
	/// <summary>
	/// Acts only when the opponent is in ssFriendData.m_FriendList. Friend mode sends a challenge
	/// tip. PK mode sends a revenge tip only when the local player outscored the opponent. Each
	/// sent tip is followed by a confirmation popup.
	/// </summary>
	void OnNotifyFriendChallenge(GameObject sender)
	{
	    Protocol.PlayerVisibleBaseInfoForFriendList friendInfo = null;
		if (ssFriendData.m_FriendList.TryGetValue(ssPvpData.m_PvpInfo.m_OthorID, out friendInfo))
		{
		    if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.GameMode_Friend)
		    {
		        Share.RequestSendOpenPlatformTips(
                    Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TO_CHALLENGE,
                    ssPvpData.m_PvpInfo.m_OthorID,
                    friendInfo.szName,
                    friendInfo.bLanguage, false);
		        MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("PVPNotify"), new object[] { });
		    }
		    else if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.GameMode_PK)
		    {
                if (ssPvpData.m_PvpInfo.m_SelfScore > ssPvpData.m_PvpInfo.m_OthorScore)
                {
                    Share.RequestSendOpenPlatformTips(
                        Protocol.ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TO_REVENGE,
                        ssPvpData.m_PvpInfo.m_OthorID,
                        friendInfo.szName,
                        friendInfo.bLanguage, false);

                    MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("PVPNotify"), new object[] { });
                }
		    }
		}
		
		// Whatever happened above, the button loses its BoxCollider and turns grey, so it can be
		// pressed once per screen. The sender is expected to carry a UISlicedSprite among its
		// children.
		NGUITools.Destroy(sender.GetComponent<BoxCollider>());
        sender.GetComponentInChildren<UISlicedSprite>().spriteName = "ButtonCommonGrey";
	}
	
	/// <summary>
	/// Reached only through Invoke by name from PressEndGame.
	/// </summary>
	void InvokeCallEnd()
    {
        ssSceneLoader.LoadGarageScene(null);
    }
	
	/// <summary>
	/// bPressedEnd lets only the first press through: later presses on any back button return
	/// early, and this class never clears the flag. The requested state is stored in the static
	/// ViewGarage.m_CurrentUIState before the garage load, which runs 0.3 seconds later.
	/// </summary>
	void PressEndGame(ViewGarage.UIState state)
	{
		if (bPressedEnd)
			return;
		
		ssGame.Instance.SetPause(false);
		
		ViewGarage.m_CurrentUIState = state;
		
		bPressedEnd = true;
		
		Invoke("InvokeCallEnd", 0.3f);
	}
	
	/// <summary>
	/// The home, shop and garage buttons differ only in the UIState they pass.
	/// </summary>
	public void OnBackHome()
	{
		PressEndGame(ViewGarage.UIState.HOME);
	}
	
	public void OnBackShop()
	{
		PressEndGame(ViewGarage.UIState.SHOP);
	}
	
	public void OnBackGarage()
	{
		PressEndGame(ViewGarage.UIState.GARAGE);
	}
}
