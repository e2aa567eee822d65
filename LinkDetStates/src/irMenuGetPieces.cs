/*
 * Shows a single popup for one skill fragment, built from a prefab under the UI camera, with
 * buttons that lead to the lottery, the PVP shop or the pack shop. The static m_Current holds the
 * one open instance. Create releases any earlier one first, and every exit path goes through
 * ReleaseObject, which destroys the object and clears the reference. Create also records the
 * garage UI state at open time so that Destroy can restore it, while the other exit handlers
 * switch to a new state instead.
 */
using System;
using UnityEngine;
using Protocol;
using SSRes;

public class irMenuGetPieces: MonoBehaviour 
{
	public UISprite m_PieceIcon;
	public UILabel m_PieceName;
	public UILabel m_PieceDesc;
	public GameObject m_LotteryButton;
	public GameObject m_PVPShop;
	static irMenuGetPieces m_Current = null;
	/// <summary>
	/// Captured by Create only when a ViewGarage instance exists, and read back by Destroy.
	/// </summary>
	static ViewGarage.UIState m_OldState = ViewGarage.UIState.STATE_NULL;
	
	public static irMenuGetPieces Create(uint fragID)
	{
		// Destroys any popup still open, so at most one exists at a time.
		ReleaseObject();
		
		GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/ItemRace/irMenuGetPieces")) as GameObject;
		GameObject parent = ssGame.UICamera.gameObject;
		if (parent != null)
		{
			obj.transform.parent = parent.transform;
			obj.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}
		irMenuGetPieces result = obj.GetComponent<irMenuGetPieces>();
		m_Current = result;
        if (null != m_Current)
        {
            m_Current.RefreshPieceInfo(fragID);
        }
		if (ViewGarage.Instance != null)
		{
			m_OldState = ViewGarage.m_CurrentUIState;
		}
		
		return result;
	}
	
	private void RefreshPieceInfo(uint fragID)
	{
		PVPSkillParam pvpSkillParam = irPVPSkillData.GetPVPSkillParamByFragID(fragID);
		if (pvpSkillParam != null)
		{
			// The sprite name is the enum name of the skill ID. After pixel-perfect sizing the
			// icon is shrunk on x and y only.
			m_PieceIcon.spriteName = ((IR_PLAYER_SKILL)pvpSkillParam.bPVPSkillID).ToString();
			m_PieceIcon.MakePixelPerfect();
			m_PieceIcon.transform.localScale = Vector3.Scale(new Vector3(0.9138f, 0.9138f, 1.0f), m_PieceIcon.transform.localScale);
			m_PieceName.text = string.Format(Localization.instance.Get("irFragName"), StringUtility.UTF8BytesToString(ref pvpSkillParam.szPVPSkillName));
			m_PieceDesc.text = string.Format(Localization.instance.Get("irFragDesc"), StringUtility.UTF8BytesToString(ref pvpSkillParam.szPVPSkillName));
			
			// bGetFrom is a bit mask: bit 0 keeps the PVP shop button and bit 1 keeps the lottery
			// button. For example, a value of 2 hides the shop button and keeps the lottery
			// button.
			if ((pvpSkillParam.bGetFrom & (1 << 0)) == 0)
			{
				m_PVPShop.SetActiveRecursively(false);
			}
			if ((pvpSkillParam.bGetFrom & (1 << 1)) == 0)
			{
				m_LotteryButton.SetActiveRecursively(false);
			}
		}
	}
	
	public static void ReleaseObject()
	{
		if (m_Current != null)
		{
			UnityEngine.Object.Destroy(m_Current.gameObject);
            m_Current = null;
		}
	}
	
	public void Destroy()
	{
		ReleaseObject();
		
		if (ViewGarage.Instance != null)
		{
			// Returns to the state recorded by the last Create. OnClose releases the popup without
			// changing state.
			ViewGarage.Instance.SetUIState(m_OldState);
		}
	}
	
	public void OnClose()
	{
		ReleaseObject();
	}
	
	private void OnLottery()
	{
		// Object.Destroy is deferred until the end of the frame, so this handler can still run its
		// remaining lines after releasing its own object.
		ReleaseObject();

		ViewGarage.Instance.SetUIState(ViewGarage.UIState.LOTTERY);
	}
	
	private void OnPVPShop()
	{
		ReleaseObject();
		
		MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_PVPSHOP_IR);
	}
    
    public static irMenuGetPieces Instance
    {
        get
        {
            return m_Current;
        }
    }
	
	private void OnPackShop()
	{
		ReleaseObject();
		
		MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
		MenuBuyVIPMod.TargetViewState = MenuBuyVIPMod.ViewState.Shop;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
	}
}
