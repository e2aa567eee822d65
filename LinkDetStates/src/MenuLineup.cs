/*
 * Runs the lineup screen where the player fills up to five car slots from a paged, type-filtered
 * grid of owned cars, then asks the network manager to start a drift round. RebuildWidget restores
 * the saved slots from PlayerPrefs, then redraws locks, tabs, the car grid, the slot row and the
 * lights. m_Selected is the shared state: grid clicks add or remove cars, slot clicks clear them,
 * and OnStart sends it and saves it under a key chosen by the static m_lineUpFrom. Each UI element
 * gets its index in its name, which the click handlers parse back to find the car or slot.
 */
using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class MenuLineup : MenuComponent<MenuLineup>
{
	public enum LineUpFrom
	{
		LineUpFromNull,
		LineUpFromSilver,
		LineUpFromExpMtl,
		LineUpFromSpeed,
		LineUpFromBuff,
		LineUpFromDeBuff,
		LineUpFromLevel
	}

	public GameObject m_CarIcon;

	public UIPanel m_Panel;

	public UIGrid m_Grid;

	public GameObject m_LineupRoot;

	public SSRes.DRITF_CAR_TYPE m_CarType;

	public dwTutorialMgr.TutorialCallBack UseFirstCarCallBack;

	public dwTutorialMgr.TutorialCallBack UseFirstCarCallBack2;

	public UISprite[] m_TapBG;

	public GameObject[] m_Locks;

	public UILabel m_Combat;

	public UILabel m_RCombat;

	public GameObject[] m_arrayLights;

	/// <summary>
	/// Chooses the PlayerPrefs prefix; LineUpFromNull matches no case in WriteLineUp or ReadLineUp,
	/// so that lineup is neither saved nor restored.
	/// </summary>
	public static LineUpFrom m_lineUpFrom;

	private float startPanelY;

	public GameObject m_goPageUpItem;

	public GameObject m_goPageDownItem;

	/// <summary>
	/// Zero-based page into m_CarList; the type tabs set it back to 0 so the page start always
	/// falls inside the newly filtered list.
	/// </summary>
	private int curPage;

	public List<ulong> m_CarList = new List<ulong>();

	/// <summary>
	/// Slot array read by index: slot 0 must be filled before starting, and only the first
	/// GetOpenedNum slots accept new cars.
	/// </summary>
	public DriftCarInfo[] m_Selected = new DriftCarInfo[5];

	/// <summary>
	/// Maps instance ID to the grid icon on the current page only, so OnClickSelect can clear the
	/// mark on a car only if that car is on screen.
	/// </summary>
	private Dictionary<ulong, GameObject> m_ItemList = new Dictionary<ulong, GameObject>();

	private float startPanelClipRangeY = 37.65f;

	private List<GameObject> PageUpList = new List<GameObject>();

	private List<GameObject> PageDownList = new List<GameObject>();

	/// <summary>
	/// Example: 30 cars at 24 per page gives page 0 with indices 0–23 and page 1 with 24–29.
	/// </summary>
	public int maxCountPerPage = 24;

	/// <summary>
	/// Count of arrow cells made per direction, one grid row's worth; ShowArrows shows the arrow
	/// graphic only on the first of them.
	/// </summary>
	private int maxPerLine = 6;

	public static bool TriggerFormationTutorial = true;

	private void WriteLineUp()
	{
		switch (m_lineUpFrom)
		{
		case LineUpFrom.LineUpFromSilver:
			WriteLineUp("LineUpSilver");
			break;
		case LineUpFrom.LineUpFromExpMtl:
			WriteLineUp("LineUpExpMtl");
			break;
		case LineUpFrom.LineUpFromSpeed:
			WriteLineUp("LineUpSpeed");
			break;
		case LineUpFrom.LineUpFromBuff:
			WriteLineUp("LineUpBuff");
			break;
		case LineUpFrom.LineUpFromDeBuff:
			WriteLineUp("LineUpDeBuff");
			break;
		case LineUpFrom.LineUpFromLevel:
			WriteLineUp("LineUpLevel");
			break;
		}
	}

	/// <summary>
	/// One key per slot, e.g. prefix "LineUpSpeed" and slot 2 give "LineUpSpeed_&lt;player
	/// ID&gt;_2", so each player and source keeps its own lineup; empty slots are written as "0".
	/// </summary>
	private void WriteLineUp(string _prefix)
	{
		for (int i = 0; i < m_Selected.Length; i++)
		{
			string key = _prefix + "_" + ssPlayerInfo.ID + "_" + i;
			if (m_Selected[i] != null)
			{
				PlayerPrefs.SetString(key, m_Selected[i].ullInstanceID.ToString());
			}
			else
			{
				PlayerPrefs.SetString(key, "0");
			}
		}
	}

	private void ReadLineUp()
	{
		switch (m_lineUpFrom)
		{
		case LineUpFrom.LineUpFromSilver:
			ReadLineUp("LineUpSilver");
			break;
		case LineUpFrom.LineUpFromExpMtl:
			ReadLineUp("LineUpExpMtl");
			break;
		case LineUpFrom.LineUpFromSpeed:
			ReadLineUp("LineUpSpeed");
			break;
		case LineUpFrom.LineUpFromBuff:
			ReadLineUp("LineUpBuff");
			break;
		case LineUpFrom.LineUpFromDeBuff:
			ReadLineUp("LineUpDeBuff");
			break;
		case LineUpFrom.LineUpFromLevel:
			ReadLineUp("LineUpLevel");
			break;
		}
	}

	/// <summary>
	/// Clears every slot before reading, so a missing key leaves that slot empty. A stored car is
	/// kept only when both QueryDriftCarInfo and GetThing return non-null for it.
	/// </summary>
	private void ReadLineUp(string _prefix)
	{
		for (int i = 0; i < m_Selected.Length; i++)
		{
			m_Selected[i] = null;
		}
		for (int j = 0; j < 5; j++)
		{
			string key = _prefix + "_" + ssPlayerInfo.ID + "_" + j;
			if (PlayerPrefs.HasKey(key))
			{
				ulong instanceID = ulong.Parse(PlayerPrefs.GetString(key));
				DriftCarInfo driftCarInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(instanceID);
				if (driftCarInfo != null)
				{
					SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(driftCarInfo.dwCarID);
					if (thing != null)
					{
						m_Selected[j] = driftCarInfo;
					}
				}
			}
		}
	}

	private void Awake()
	{
		InitPageArrow();
	}

	/// <summary>
	/// Needs CheckItemFull, then IsCarLineOk, then a filled slot 0 before sending the request; the
	/// lineup is saved only after a request is sent. UseFirstCarCallBack2 runs whenever
	/// CheckItemFull passes, even if the lineup was rejected.
	/// </summary>
	private void OnStart()
	{
		if (dwStationCfg.CheckItemFull())
		{
			string dropReason = string.Empty;
			if (dwStationCfg.IsCarLineOk(m_Selected, out dropReason))
			{
				if (m_Selected[0] == null)
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("FirstPlaceMustSet"));
				}
				else
				{
					if (ssAudioManager.Instance != null)
					{
						ssAudioManager.Instance.playEffect(SoundEffectType.CarVoice, ssUtil.ZeroVect);
					}
					dwNetWorkManager.RequestStartGameDrift(dwStationCfg.m_RoundType, dwStationCfg.GetSubType(), dwStationCfg.GetRoundID(), m_Selected);
					WriteLineUp();
				}
			}
			else
			{
				DialogFadeInOut.CreateFadeDialog(ssGame.UICamera.transform, dropReason, 0.5f, 1f, 0.5f);
			}
			if (UseFirstCarCallBack2 != null)
			{
				UseFirstCarCallBack2();
			}
		}
	}

	/// <summary>
	/// ReadLineUp must run first: the grid and slot row both read m_Selected to mark and draw the
	/// chosen cars.
	/// </summary>
	public override void RebuildWidget()
	{
		ReadLineUp();
		RefreshLocks();
		ReflashTap();
		ReflashCarList();
		ReflashSelectCar();
		TriggerTutorial();
		RefreshLights();
	}

	/// <summary>
	/// Clears the static TriggerFormationTutorial flag on every rebuild, whether or not a tutorial
	/// started.
	/// </summary>
	private void TriggerTutorial()
	{
		if (ssPlayerInfo.Instance.GetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldTaskTutorial))
		{
			ViewGarage.Instance.dwTutoMgr.TryTriggerTutorial(ssPlayerInfo.OptionFlagType.DriftWorldUseFirstCar, ViewGarage.UIState.MENU_LV_LINEUP, false);
		}
		ssPlayerInfo.OptionFlagType guideIdWithCondition = dwStationCfg.GetGuideIdWithCondition(ENMDRIFTGUIDEYPE.enmguidetype_newrole);
		ssLogger.LogWarning(guideIdWithCondition);
		ViewGarage.Instance.dwTutoMgr.TryTriggerTutorial(guideIdWithCondition, ViewGarage.UIState.MENU_LV_LINEUP, false);
		TriggerFormationTutorial = false;
	}

	/// <summary>
	/// The car type value is used as the light index; a value outside the array leaves every light
	/// off.
	/// </summary>
	private void RefreshLights()
	{
		for (int i = 0; i < m_arrayLights.Length; i++)
		{
			m_arrayLights[i].SetActiveRecursively(false);
		}
		int lightIndex = (int)m_CarType;
		if (lightIndex >= 0 && lightIndex < m_arrayLights.Length)
		{
			m_arrayLights[lightIndex].SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Example: GetOpenedNum of 3 hides locks 0–2 and shows locks 3 and 4.
	/// </summary>
	public void RefreshLocks()
	{
		for (int i = 0; i < m_Locks.Length; i++)
		{
			if (i < GetOpenedNum())
			{
				m_Locks[i].SetActiveRecursively(false);
			}
			else
			{
				m_Locks[i].SetActiveRecursively(true);
			}
		}
	}

	/// <summary>
	/// The tab whose index equals the car type value gets "BtnBg00", every other tab "BtnBG01".
	/// </summary>
	public void ReflashTap()
	{
		for (int i = 0; i < m_TapBG.Length; i++)
		{
			if ((long)m_CarType == i)
			{
				m_TapBG[i].spriteName = "BtnBg00";
			}
			else
			{
				m_TapBG[i].spriteName = "BtnBG01";
			}
		}
	}

	/// <summary>
	/// Each child is unparented before Destroy because Unity destroys objects only at the end of
	/// the frame; without that, childCount would never drop and the loop would never end.
	/// </summary>
	public void ReflashSelectCar()
	{
		while (m_LineupRoot.transform.childCount > 0)
		{
			Transform child = m_LineupRoot.transform.GetChild(0);
			child.parent = null;
			UnityEngine.Object.Destroy(child.gameObject);
		}
		for (int i = 0; i < m_Selected.Length; i++)
		{
			if (m_Selected[i] == null)
			{
				continue;
			}
			DriftCarInfo driftCarInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_Selected[i].ullInstanceID);
			if (driftCarInfo != null)
			{
				// The icon is named after its slot and placed at x = slot × 130, so empty slots
				// leave gaps (slot 3 sits at 390) and OnClickSelect can parse the name back into
				// an m_Selected index.
				GameObject gameObject = UnityEngine.Object.Instantiate(m_CarIcon) as GameObject;
				gameObject.name = i.ToString();
				gameObject.transform.parent = m_LineupRoot.transform;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = new Vector3(i * 130, 0f, 0f);
				UIButtonMessage[] componentsInChildren = gameObject.GetComponentsInChildren<UIButtonMessage>();
				foreach (UIButtonMessage uIButtonMessage in componentsInChildren)
				{
					uIButtonMessage.target = base.gameObject;
					uIButtonMessage.functionName = "OnClickSelect";
				}
				gameObject.GetComponent<dwItem>().InitItem(driftCarInfo.dwCarID, SSRes.THINGTYPE.THING_CAR, 0, (int)dwPlayerDriftCarMgr.GetCarLevel(driftCarInfo.ullInstanceID), false, driftCarInfo.bCarQuality, false, false, false, false);
			}
		}
		RefreshCombatInfo();
	}

	/// <summary>
	/// Items are unparented before the deferred Destroy so the later m_Grid.Reposition in the same
	/// frame no longer lays them out. Arrow cells are not in m_ItemList and survive this.
	/// </summary>
	private void Reset()
	{
		foreach (GameObject value in m_ItemList.Values)
		{
			value.transform.parent = null;
			UnityEngine.Object.Destroy(value);
		}
		m_ItemList.Clear();
	}

	/// <summary>
	/// Keeps cars that have both a drift car base and a profile thing, filtered by type unless the
	/// tab is ALL, sorts them, then builds icons for the current page only. Example: 30 cars on
	/// page 1 gives pageStart 24 and pageCount min(6, 24) = 6.
	/// </summary>
	public void ReflashCarList()
	{
		Reset();
		m_CarList.Clear();
		foreach (ulong key in dwPlayerDriftCarMgr.m_PlayerDriftCarInfoList.Keys)
		{
			uint itemID = dwPlayerDriftCarMgr.GetItemID(key);
			SSRes.DriftCarBase driftCarBase = dwDriftCarCfg.GetDriftCarBase(itemID);
			SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(itemID);
			if (driftCarBase != null && thing != null)
			{
				if (m_CarType == SSRes.DRITF_CAR_TYPE.DRITF_CAR_TYPE_ALL)
				{
					m_CarList.Add(key);
				}
				else if ((uint)m_CarType == driftCarBase.dwCarType)
				{
					m_CarList.Add(key);
				}
			}
		}
		m_CarList.Sort(dwPlayerDriftCarMgr.SortDriftCarsHave);
		int pageStart = curPage * maxCountPerPage;
		int pageCount = Mathf.Min(m_CarList.Count - pageStart, maxCountPerPage);
		for (int j = pageStart; j < pageStart + pageCount; j++)
		{
			GameObject iconBase = UnityEngine.Object.Instantiate(m_CarIcon) as GameObject;
			// Named with the index into the full sorted m_CarList, not the page-relative index, so
			// OnClickItem looks up the right car on any page.
			iconBase.name = j.ToString();
			iconBase.transform.parent = m_Grid.transform;
			iconBase.transform.localPosition = Vector3.zero;
			iconBase.transform.localScale = Vector3.one;
			UIButtonMessage[] componentsInChildren = iconBase.GetComponentsInChildren<UIButtonMessage>();
			foreach (UIButtonMessage uIButtonMessage in componentsInChildren)
			{
				uIButtonMessage.target = base.gameObject;
			}
			ulong instanceID = m_CarList[j];
			DriftCarInfo driftCarInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(instanceID);
			if (driftCarInfo != null)
			{
				if (!ContainsSelected(instanceID))
				{
					iconBase.GetComponent<dwItem>().InitItem(driftCarInfo.dwCarID, SSRes.THINGTYPE.THING_CAR, 0, (int)dwPlayerDriftCarMgr.GetCarLevel(instanceID), false, driftCarInfo.bCarQuality, false, false, false, false);
				}
				else
				{
					// Differs from the call above only in its fifth argument, which is true for
					// cars already in the lineup.
					iconBase.GetComponent<dwItem>().InitItem(driftCarInfo.dwCarID, SSRes.THINGTYPE.THING_CAR, 0, (int)dwPlayerDriftCarMgr.GetCarLevel(instanceID), true, driftCarInfo.bCarQuality, false, false, false, false);
				}
			}
			m_ItemList.Add(instanceID, iconBase);
		}
		// Arrows are parented into the grid before Reposition so the grid lays them out together
		// with the car icons.
		ShowPageArrow(m_CarList.Count);
		m_Grid.Reposition();
		ResetPanelStartPos();
	}

	/// <summary>
	/// Disables the draggable panel's spring and puts the panel y and clip range y back to their
	/// start values, so each rebuild or page change starts scrolled to the top.
	/// </summary>
	private void ResetPanelStartPos()
	{
		m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
		m_Panel.transform.localPosition = new Vector3(m_Panel.transform.localPosition.x, startPanelY, m_Panel.transform.localPosition.z);
		m_Panel.clipRange = new Vector4(m_Panel.clipRange.x, startPanelClipRangeY, m_Panel.clipRange.z, m_Panel.clipRange.w);
	}

	/// <summary>
	/// Sums the combat of filled slots for the player's value; the recommended label is left
	/// unchanged when there is no round config.
	/// </summary>
	private void RefreshCombatInfo()
	{
		uint combat = 0u;
		for (int i = 0; i < m_Selected.Length; i++)
		{
			if (m_Selected[i] != null)
			{
				combat += dwPlayerDriftCarMgr.GetCarCombat(m_Selected[i].ullInstanceID);
			}
		}
		m_Combat.text = combat.ToString();
		RoundCfg roundCfg = dwStationCfg.GetRoundCfg();
		if (roundCfg != null)
		{
			m_RCombat.text = roundCfg.dwRecommValue.ToString();
		}
	}

	private bool ContainsSelected(ulong insID)
	{
		for (int i = 0; i < m_Selected.Length; i++)
		{
			if (m_Selected[i] != null && m_Selected[i].ullInstanceID == insID)
			{
				return true;
			}
		}
		return false;
	}

	private int IndexOfSelected(ulong insID)
	{
		for (int i = 0; i < m_Selected.Length; i++)
		{
			if (m_Selected[i] != null && m_Selected[i].ullInstanceID == insID)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Searches only opened slots, so a free slot behind a lock is never offered; -1 means every
	/// opened slot is taken.
	/// </summary>
	private int IndexOfSelectedNull()
	{
		for (int i = 0; i < GetOpenedNum(); i++)
		{
			if (m_Selected[i] == null)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Matches by item ID, not instance, so two copies of the same car model cannot both join the
	/// lineup.
	/// </summary>
	private bool CarAlreadySelected(uint _itemID)
	{
		for (int i = 0; i < m_Selected.Length; i++)
		{
			if (m_Selected[i] != null && dwPlayerDriftCarMgr.GetItemID(m_Selected[i].ullInstanceID) == _itemID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Toggles the clicked car: a car already in the lineup leaves its slot; otherwise it fills the
	/// first free opened slot. The full-lineup message is checked before the same-model message, so
	/// it wins when both apply.
	/// </summary>
	private void OnClickItem(GameObject sender)
	{
		int index = int.Parse(sender.name);
		ulong insID = m_CarList[index];
		uint itemID = dwPlayerDriftCarMgr.GetItemID(insID);
		int selectedSlot = IndexOfSelected(insID);
		int emptySlot = IndexOfSelectedNull();
		if (selectedSlot > -1)
		{
			m_Selected[selectedSlot] = null;
		}
		else
		{
			if (emptySlot == -1)
			{
				DialogFadeInOut.CreateFadeDialog(ViewGarage.Instance.transform, Localization.instance.Get("dwLineUpFull"), 0.5f, 1f, 0.5f);
				return;
			}
			if (CarAlreadySelected(itemID))
			{
				DialogFadeInOut.CreateFadeDialog(ViewGarage.Instance.transform, Localization.instance.Get("dwCarAlreadySelected"), 0.5f, 1f, 0.5f);
				return;
			}
			if (emptySlot > -1)
			{
				DriftCarInfo driftCarInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_CarList[index]);
				if (driftCarInfo != null)
				{
					m_Selected[emptySlot] = driftCarInfo;
				}
			}
		}
		// The "Selected" child is set from the final state, so it turns on after an add and off
		// after a removal.
		GameObject selectedMark = sender.transform.Find("Selected").gameObject;
		if (ContainsSelected(insID))
		{
			selectedMark.SetActiveRecursively(true);
		}
		else
		{
			selectedMark.SetActiveRecursively(false);
		}
		ReflashSelectCar();
		if (UseFirstCarCallBack != null)
		{
			UseFirstCarCallBack();
		}
	}

	/// <summary>
	/// The sender name is the slot index set in ReflashSelectCar; the grid mark is cleared only
	/// when that car's icon is on the current page.
	/// </summary>
	private void OnClickSelect(GameObject sender)
	{
		int index = int.Parse(sender.name);
		ulong insID = m_Selected[index].ullInstanceID;
		if (m_ItemList.ContainsKey(insID))
		{
			GameObject icon = m_ItemList[insID];
			if (null != icon)
			{
				GameObject selectedMark = icon.transform.Find("Selected").gameObject;
				selectedMark.SetActiveRecursively(false);
			}
		}
		m_Selected[index] = null;
		ReflashSelectCar();
	}

	/// <summary>
	/// Each type handler acts only on a real change, resets to page 0 and redraws tabs, grid and
	/// lights; the slot row is left as it is.
	/// </summary>
	public void OnType1()
	{
		if (m_CarType != SSRes.DRITF_CAR_TYPE.DRITF_CAR_TYPE_ALL)
		{
			m_CarType = SSRes.DRITF_CAR_TYPE.DRITF_CAR_TYPE_ALL;
			curPage = 0;
			ReflashTap();
			ReflashCarList();
			RefreshLights();
		}
	}

	private void OnType2()
	{
		if (m_CarType != SSRes.DRITF_CAR_TYPE.DRITF_CAR_TYPE_DRIFT)
		{
			m_CarType = SSRes.DRITF_CAR_TYPE.DRITF_CAR_TYPE_DRIFT;
			curPage = 0;
			ReflashTap();
			ReflashCarList();
			RefreshLights();
		}
	}

	private void OnType3()
	{
		if (m_CarType != SSRes.DRITF_CAR_TYPE.DRITF_CAR_TYPE_CART)
		{
			m_CarType = SSRes.DRITF_CAR_TYPE.DRITF_CAR_TYPE_CART;
			curPage = 0;
			ReflashTap();
			ReflashCarList();
			RefreshLights();
		}
	}

	private void OnType4()
	{
		if (m_CarType != SSRes.DRITF_CAR_TYPE.DRITF_CAR_TYPE_STEADY)
		{
			m_CarType = SSRes.DRITF_CAR_TYPE.DRITF_CAR_TYPE_STEADY;
			curPage = 0;
			ReflashTap();
			ReflashCarList();
			RefreshLights();
		}
	}

	public void OnBack()
	{
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_DETAIL);
	}

	/// <summary>
	/// The message key is the lock object's name plus "Tip", so each lock needs a matching
	/// localization entry.
	/// </summary>
	private void OnClickLock(GameObject sender)
	{
		DialogFadeInOut.CreateFadeDialog(ViewGarage.Instance.transform, Localization.instance.Get(sender.name + "Tip"), 0.5f, 1f, 0.5f);
	}

	/// <summary>
	/// Opened slot count is the larger of the round's bNPCNum and the player's bMaxOpenPos, e.g. 2
	/// and 3 give 3; it is 1 when the player base info is missing.
	/// </summary>
	private int GetOpenedNum()
	{
		if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
		{
			return Math.Max((int)dwStationCfg.GetRoundCfg().bNPCNum, (int)ssPlayerInfo.m_SelfPlayerBaseInfo.stDriftWorldInfo.bMaxOpenPos);
		}
		return 1;
	}

	private void OnEnable()
	{
		if (null == Guild.Instance.m_Scene)
		{
			Guild.Instance.SetCurrentScene((Guild.SceneType)MenuLvSelect.m_CurrentChapter, -1);
		}
	}

	private void OnClickCaptain()
	{
		MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwLineUpCaptain"));
	}

	/// <summary>
	/// Runs once from Awake. Cells are named from int.MinValue upward and int.MaxValue downward,
	/// outside the 0-based car indices used by grid icons.
	/// </summary>
	private void InitPageArrow()
	{
		for (int i = 0; i < maxPerLine; i++)
		{
			GameObject iconBase = UnityEngine.Object.Instantiate(m_goPageUpItem) as GameObject;
			iconBase.name = (-2147483648 + i).ToString();
			UIButtonMessage[] componentsInChildren = iconBase.GetComponentsInChildren<UIButtonMessage>();
			foreach (UIButtonMessage uIButtonMessage in componentsInChildren)
			{
				uIButtonMessage.target = base.gameObject;
			}
			iconBase.SetActiveRecursively(false);
			PageUpList.Add(iconBase);
			iconBase = (UnityEngine.Object.Instantiate(m_goPageDownItem) as GameObject);
			iconBase.name = (2147483647 - i).ToString();
			componentsInChildren = iconBase.GetComponentsInChildren<UIButtonMessage>();
			foreach (UIButtonMessage uIButtonMessage2 in componentsInChildren)
			{
				uIButtonMessage2.target = base.gameObject;
			}
			iconBase.SetActiveRecursively(false);
			PageDownList.Add(iconBase);
		}
	}

	/// <summary>
	/// Parents every cell of the list into the grid so they fill a row; only the first cell shows
	/// its "Arrow" child.
	/// </summary>
	private void ShowArrows(List<GameObject> _list)
	{
		GameObject arrowCell = null;
		for (int i = 0; i < _list.Count; i++)
		{
			arrowCell = _list[i];
			if (null != arrowCell)
			{
				arrowCell.SetActiveRecursively(true);
				arrowCell.transform.parent = m_Grid.transform;
				arrowCell.transform.localScale = Vector3.one;
				arrowCell.transform.localPosition = Vector3.zero;
				GameObject arrow = arrowCell.transform.Find("Arrow").gameObject;
				if ((bool)arrow)
				{
					if (i == 0)
					{
						arrow.SetActiveRecursively(true);
					}
					else
					{
						arrow.SetActiveRecursively(false);
					}
				}
			}
		}
	}

	private void HideArrows(List<GameObject> _list)
	{
		for (int i = 0; i < _list.Count; i++)
		{
			_list[i].transform.parent = null;
			_list[i].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Up arrows appear on any page after the first; down arrows appear while cars remain past this
	/// page, e.g. 30 cars on page 0 shows only down arrows.
	/// </summary>
	private void ShowPageArrow(int totalCount)
	{
		int pageStart = curPage * maxCountPerPage;
		int pageCount = Mathf.Min(totalCount - pageStart, maxCountPerPage);
		if (pageStart > 0)
		{
			ShowArrows(PageUpList);
		}
		else
		{
			HideArrows(PageUpList);
		}
		if (pageStart + pageCount < totalCount)
		{
			ShowArrows(PageDownList);
		}
		else
		{
			HideArrows(PageDownList);
		}
	}

	/// <summary>
	/// Rejects moves below page 0 or to a page starting at or past the list end; from page 1 of 30
	/// cars, page 2 would start at 48 and is refused.
	/// </summary>
	private bool NextPage(int pageIndex = 1)
	{
		int newPage = curPage + pageIndex;
		if (newPage < 0)
		{
			return false;
		}
		int newPageStart = newPage * maxCountPerPage;
		if (newPageStart >= m_CarList.Count)
		{
			return false;
		}
		curPage = newPage;
		ReflashCarList();
		return true;
	}

	private void OnPageUp()
	{
		NextPage(-1);
	}

	private void OnPageDown()
	{
		NextPage();
	}

	/// <summary>
	/// Hidden arrow cells are unparented roots, so they are not destroyed with the menu and must be
	/// destroyed here.
	/// </summary>
	private void OnDestroy()
	{
		for (int i = 0; i < maxPerLine; i++)
		{
			UnityEngine.Object.Destroy(PageUpList[i]);
			PageUpList[i] = null;
			UnityEngine.Object.Destroy(PageDownList[i]);
			PageDownList[i] = null;
		}
	}
}
