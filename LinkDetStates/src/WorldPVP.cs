/*
 * Shows the three PVP entry panels on the PVP hub and sends their button handlers to garage UI
 * states. Start asks ssWorldPVPData for match info and player counts. RefreshPlayerNum fills the
 * two count labels from the values passed in. RebuildWidget reads the client disable flags and
 * locks or unlocks each panel through setEnableState. The handlers set the race mode where a race
 * follows, switch ViewGarage's state, and touch red points for the world and personal entries.
 */
using Protocol;
using UnityEngine;

public class WorldPVP : MenuComponent<WorldPVP>
{
    public UILabel m_WorldPVPPlayerNum;
    public UILabel m_PrixPlayerNum;
    public GameObject worldPVPObj;
    public GameObject prixObj;
    public GameObject myPVPObj;

	// Use this for initialization
	void Start () {
        ssWorldPVPData.RequestGetPVPMatchInfo();
        ssWorldPVPData.RequestGetMatchPlayerNumInfo();
	}

    public void RefreshPlayerNum(uint pvpNum, uint prixNum)
    {
        // Both labels use the same localized format string, so only the number differs between
        // them, e.g. pvpNum 120 fills the string's first placeholder.
        m_WorldPVPPlayerNum.text = string.Format(Localization.instance.Get("WorldPVPJoinPlayerNum"), pvpNum);
        m_PrixPlayerNum.text = string.Format(Localization.instance.Get("WorldPVPJoinPlayerNum"), prixNum);
    }

    public override void RebuildWidget()
    {
        // A set disable flag means the mode is switched off, so each result is negated to give an
        // open state.
        bool bOpenPVP = !ssUtil.CheckDisableFlag(ENMCLIENTDISABLETTYPE.ENMCLIENTDISABLETTYPE_GLOBALPVPMATCH);
        bool bOpenPrix = !ssUtil.CheckDisableFlag(ENMCLIENTDISABLETTYPE.ENMCLIENTDISABLETTYPE_PRIXMATCH);
        bool bOpenMyPVP = !ssUtil.CheckDisableFlag(ENMCLIENTDISABLETTYPE.ENMCLIENTDISABLETTYPE_PERSONMATCH);

        setEnableState(bOpenPVP, worldPVPObj);
        setEnableState(bOpenPrix, prixObj);
        setEnableState(bOpenMyPVP, myPVPObj);
    }

    private void setEnableState(bool bEnable, GameObject obj)
    {
        // Each panel is looked up for RealLock, ButtonPVPWorld and BG/Center/PlayerNum children;
        // PlayerNum's transform is checked before use, so that child may be absent.
        GameObject realLock = obj.transform.Find("RealLock").gameObject;
        GameObject worldPVPButton = obj.transform.Find("ButtonPVPWorld").gameObject;
        Transform playerNumTransform = obj.transform.Find("BG/Center/PlayerNum");
        GameObject playerNum = null;
        if (playerNumTransform != null)
        {
            playerNum = playerNumTransform.gameObject;
        }
        // An open mode hides the lock and shows the button and player count; a closed mode does
        // the reverse.
        if (bEnable)
        {
            if (realLock != null)
            {
                realLock.SetActiveRecursively(false);
            }

            if (worldPVPButton != null)
            {
                worldPVPButton.SetActiveRecursively(true);
            }

            if (playerNum != null)
            {
                playerNum.SetActiveRecursively(true);
            }
        }
        else
        {
            if (realLock != null)
            {
                realLock.SetActiveRecursively(true);
            }

            if (worldPVPButton != null)
            {
                worldPVPButton.SetActiveRecursively(false);
            }

            if (playerNum != null)
            {
                playerNum.SetActiveRecursively(false);
            }
        }
    }

    void OnPVPFriend()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.PVP);
    }

    void OnWorldPVP()
    {
        // The race mode is set before the state switch so the next screen starts in PVP mode.
        ssPlayerInfo.m_RaceMode = GameMode.GM_PVP;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_CATEGORY);
        ssPlayerProfile.Instance.TouchRedPoint("PVPWorldButton");
    }

    void OnMyPVP()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_FRIEND);
        ssPlayerProfile.Instance.TouchRedPoint("PVPButton");
    }

    void OnPrix()
    {
        ssPlayerInfo.m_RaceMode = GameMode.GM_PVP;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.PRIX);
    }
}
