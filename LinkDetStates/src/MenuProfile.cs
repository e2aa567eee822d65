/*
 * Shows and edits the player's nickname and portrait through the IMSDK user service, as a
 * singleton menu. SwitchTo stores currentState and calls RefreshView, which fetches user info once
 * into currentInfo or reuses the cached copy. ShowUserInfo then picks a portrait and rebuilds the
 * portrait grid in a coroutine. Submitting validates the labels in GetUserInfo, writes the new
 * nick and portrait into currentInfo before the service answers, and sends UpdateInfo.
 * ResponseUpdateUserInfo either forwards the values to ssPlayerExtraData or puts the saved
 * previous values back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Protocol;
using Tencent.iMSDK;
using UnityEngine;

public class MenuProfile : MenuComponent<MenuProfile>
{
	/// <summary>
	/// Hides the base class's ViewState. None is ignored by SwitchTo, so it never becomes
	/// currentState through that path.
	/// </summary>
	public new enum ViewState
	{
		None = -1,
		Show,
		Modify
	}

	public enum InputError
	{
		NoError,
		NameIsNull,
		NameTooLong,
		NameTooShort,
		NameNotValid,
		EmailIsNull,
		EmailMismatch,
		EmailNotValid,
		EmailTooLong,
		EmailTooShort,
		UrlIsNull
	}

	/// <summary>
	/// Same pattern IsEmail passes inline to Regex.IsMatch.
	/// </summary>
	private const string regularString = "\\b[A-Z0-9._%+-]+@[A-Z0-9.-]+\\.[A-Z]{2,6}\\b";

	public const int NameMaxLength = 20;

	public const int NameMinLength = 5;

	public const int EmailMaxLength = 40;

	public const int EmailMinLength = 8;

	public const string SpecialCharacters = "@/\\";

	private const string LoadingId = "FetchingInfo";

	public static PlayerVisibleBaseInfo m_PlayerInfo;

	public GameObjectGroup controlGroup;

	public GameObject reenterEmail;

	public GameObject enterEmail;

	public UILabel nameLabel;

	public UILabel emailLabel;

	public UILabel reEmailLabel;

	public GameObject nameError;

	public GameObject emailError;

	public GameObject reEmailError;

	public BoxCollider inputName;

	public BoxCollider inputEmail;

	public UISprite rewardIcon;

	public UILabel rewardLabel;

	public UIExpandableGrid grid;

	public UIDraggablePanel drag;

	/// <summary>
	/// Cached service result; RefreshView only asks the service again while this is null, which
	/// Reset arranges.
	/// </summary>
	public IMUserInfo currentInfo;

	public List<string> urls = new List<string>();

	private static ViewState targetViewState = ViewState.None;

	private uint PlayerID;

	/// <summary>
	/// Tiles currently in the grid; the selected tile's Url is the portrait that gets submitted.
	/// </summary>
	public List<GameObject> portraits = new List<GameObject>();

	private string email;

	/// <summary>
	/// Nick and portrait held before an update is sent, so a failed response can restore them.
	/// </summary>
	private string previousNick;

	private string previousPortrait;

	private ViewState currentState;

	public static ViewState TargetViewState
	{
		// Stores the requested state first, then records the garage's current UI state through
		// MenuGo_SetFrom.
		set
		{
			targetViewState = value;
			MenuComponentBase.MenuGo_SetFrom(ViewGarage.m_CurrentUIState);
		}
		get
		{
			return targetViewState;
		}
	}

	public static void Reset()
	{
		// Only clears the cache when an instance exists; the next RefreshView then fetches fresh
		// info.
		if (HasInstance)
		{
			MenuComponent<MenuProfile>.Instance.currentInfo = null;
		}
	}

	private void Start()
	{
		AdjustPosition();
	}

	public override void RebuildWidget()
	{
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
	}

	public void RefreshView()
	{
		ssLogger.Log("refresh view");
		// Show uses control group index 0 and Modify uses index 3; any other state leaves the
		// group as it was.
		if (currentState == ViewState.Show)
		{
			controlGroup.SetCurrent(0);
		}
		else if (currentState == ViewState.Modify)
		{
			controlGroup.SetCurrent(3);
		}
		// The name and email input colliders accept input only in Modify.
		inputName.enabled = currentState == ViewState.Modify;
		inputEmail.enabled = currentState == ViewState.Modify;
		NGUITools.SetActive(reenterEmail, currentState == ViewState.Modify);
		NGUITools.SetActive(emailError, false);
		NGUITools.SetActive(reEmailError, false);
		NGUITools.SetActive(nameError, false);
		NGUITools.SetActive(reenterEmail, false);
		NGUITools.SetActive(enterEmail, false);
		if (currentInfo == null)
		{
			RequestGetUserInfo();
		}
		else
		{
			ShowUserInfo(currentInfo);
		}
	}

	public void RequestGetUserInfo()
	{
		// The loading overlay stays up until ResponseGetUserInfo force-deletes it, on success or
		// failure.
		MenuLoading.Create(string.Empty, Localization.instance.Get(string.Empty));
		ssLogger.Log("start initialize ....");
		// Initialzie is called before GetInfo on every fetch; ResponseGetUserInfo receives the
		// result.
		IMSingleton<IMUser>.Instance.Initialzie();
		ssLogger.Log("start get user info ... ");
		IMSingleton<IMUser>.Instance.GetInfo(ResponseGetUserInfo);
	}

	public void ResponseGetUserInfo(IMUserInfoResult result)
	{
		// RetCode 1 counts as success; any other code shows an error popup whose handler ends the
		// task and leaves the menu.
		if (result.RetCode == 1)
		{
			currentInfo = result.Info;
			ShowUserInfo(result.Info);
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, OnCancel, null, Localization.instance.Get("MenuProfile_Unknown_Issue"));
		}
		MenuLoading.ForceDeleteObject();
	}

	public void RequestUpdateUserInfo()
	{
		IMUserContent info = new IMUserContent();
		// Only Nick and Portrait are copied into info, so the email labels never reach UpdateInfo.
		InputError inputError = GetUserInfo(ref info);
		if (inputError != InputError.NoError)
		{
			// showNameError decides whether the name error marker shows. showEmailError and
			// showReEmailError decide the email markers from the error code and from the label
			// text itself, so an email marker can show even when only the name or portrait failed.
			bool showNameError = inputError == InputError.NameIsNull || inputError == InputError.NameNotValid || inputError == InputError.NameTooLong || inputError == InputError.NameTooShort;
			bool showEmailError = inputError == InputError.EmailMismatch || string.IsNullOrEmpty(emailLabel.text) || IsEmail(emailLabel.text) || inputError == InputError.EmailTooLong || inputError == InputError.EmailTooShort;
			bool showReEmailError = inputError == InputError.EmailMismatch || string.IsNullOrEmpty(reEmailLabel.text) || IsEmail(reEmailLabel.text) || inputError == InputError.EmailTooLong || inputError == InputError.EmailTooShort;
			NGUITools.SetActive(nameError, showNameError);
			NGUITools.SetActive(emailError, showEmailError);
			NGUITools.SetActive(reEmailError, showReEmailError);
			// Invalid fields are reset to the last fetched values so the labels do not keep
			// rejected text.
			if (currentInfo != null && showNameError)
			{
				nameLabel.text = currentInfo.Nick;
			}
			if (currentInfo != null && (showEmailError || showReEmailError))
			{
				emailLabel.text = currentInfo.Email;
				reEmailLabel.text = currentInfo.Email;
			}
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuProfile_Format_Incorrect"));
		}
		else if (currentInfo != null)
		{
			// currentInfo is updated before the service confirms the change. A failed update
			// puts the previous values back.
			previousNick = currentInfo.Nick;
			previousPortrait = currentInfo.Portrait;
			currentInfo.Nick = info.Nick;
			currentInfo.Portrait = info.Portrait;
			ssLogger.Log("send update user info request");
			// The request goes out only after currentInfo holds the new values, so the response
			// handlers read the submitted nick and portrait from it.
			MenuLoading.Create(string.Empty, Localization.instance.Get(string.Empty));
			IMSingleton<IMUser>.Instance.UpdateInfo(info, ResponseUpdateUserInfo);
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuProfile_Change_Failed"));
		}
	}

	public void ResponseUpdateUserInfo(IMUserInfoResult result)
	{
		ssLogger.Log("on update user info response");
		if (result.RetCode == 1)
		{
			// On success the loading overlay is left up and the three values are handed to
			// ssPlayerExtraData.
			if (currentInfo != null)
			{
				ssPlayerExtraData.RequestModifyPlayerExtraData(currentInfo.Nick, currentInfo.Portrait, currentInfo.Email);
				return;
			}
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuProfile_Change_Failed"));
			MenuLoading.ReleaseObject(LoadingId);
		}
		else
		{
			if (currentInfo != null)
			{
				// Rolls back the values set before the request, then rewrites the labels from the
				// restored info.
				currentInfo.Nick = previousNick;
				currentInfo.Portrait = previousPortrait;
				nameLabel.text = currentInfo.Nick;
			}
			if (currentInfo != null)
			{
				emailLabel.text = currentInfo.Email;
				reEmailLabel.text = currentInfo.Email;
			}
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuProfile_Change_Failed"));
			MenuLoading.ReleaseObject(string.Empty);
		}
	}

	public void OnSetProfileSuccess(bool hasSentAward)
	{
		ssLogger.Log("on set profile success");
		// Switching to Show refreshes from the non-null cache, so no new fetch happens here.
		SwitchTo(ViewState.Show);
		MenuPopUp.Create(MenuPopUp.eStyle.Done, OnBack, null, Localization.instance.Get("MenuProfile_Set_Profile_Success"));
		if (currentInfo != null)
		{
			// Copies the confirmed values into the shared player info, which ShowUserInfo uses as
			// a portrait fallback.
			ssPlayerInfo.NickName = currentInfo.Nick;
			ssPlayerInfo.Portrait = currentInfo.Portrait;
		}
	}

	public string GetSelectedUrl()
	{
		// Returns the first selected tile with a non-empty Url; with no such tile the result is
		// empty, and GetUserInfo turns that into UrlIsNull.
		foreach (GameObject portrait in portraits)
		{
			ItemPortriat component = portrait.GetComponent<ItemPortriat>();
			if (component == null || string.IsNullOrEmpty(component.Url) || !component.Selected)
			{
				continue;
			}
			return component.Url;
		}
		return string.Empty;
	}

	public InputError GetUserInfo(ref IMUserContent info)
	{
		string email = emailLabel.text;
		string reEmail = reEmailLabel.text;
		string nick = nameLabel.text;
		string portraitUrl = GetSelectedUrl();
		// Checks run in order and the first failure is returned with info untouched. Accepted
		// names have 6 to 19 characters: "abcde" gives NameTooShort, "a@bcdef" gives NameNotValid,
		// and "player_one" passes.
		if (string.IsNullOrEmpty(nick))
		{
			return InputError.NameIsNull;
		}
		if (nick.Length >= 20)
		{
			return InputError.NameTooLong;
		}
		if (nick.Length <= 5)
		{
			return InputError.NameTooShort;
		}
		if (ContainSpecialCharacter(nick))
		{
			return InputError.NameNotValid;
		}
		if (string.IsNullOrEmpty(portraitUrl))
		{
			return InputError.UrlIsNull;
		}
		info.Nick = nick;
		info.Portrait = portraitUrl;
		return InputError.NoError;
	}

	public void ShowUserInfo(IMUserInfo info)
	{
		if (info != null)
		{
			nameLabel.text = info.Nick;
			IMLoginResult loginResult = IMSingleton<IMLogin>.Instance.GetLoginResult();
			string portrait = info.Portrait;
			ssLogger.Log("Info: " + portrait);
			// Portrait fallback order: the fetched portrait, then ssPlayerInfo.Portrait, then the
			// login result's GuidUserPortrait. If all are empty, no self tile is built.
			if (string.IsNullOrEmpty(portrait) && !string.IsNullOrEmpty(ssPlayerInfo.Portrait))
			{
				portrait = ssPlayerInfo.Portrait;
				ssLogger.Log("ssPlayerInfo: " + portrait);
			}
			if (string.IsNullOrEmpty(portrait) && loginResult != null && !string.IsNullOrEmpty(loginResult.GuidUserPortrait))
			{
				portrait = loginResult.GuidUserPortrait;
				ssLogger.Log("IMLogin: " + portrait);
			}
			LoadImage(portrait, info.sampleImgList);
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, OnCancel, null, Localization.instance.Get("MenuProfile_Unknown_Issue"));
		}
	}

	public void ResetList()
	{
		// Zeroes the vertical clip offset and panel position, then repositions the grid and clamps
		// the scroll back into bounds.
		drag.ResetPosition();
		Vector4 clipRange = drag.panel.clipRange;
		clipRange.y = 0f;
		drag.panel.clipRange = clipRange;
		Vector3 localPosition = drag.transform.localPosition;
		localPosition.y = 0f;
		drag.transform.localPosition = localPosition;
		grid.Reposition();
		drag.RestrictWithinBounds();
		drag.ResetPosition();
	}

	public void SwitchTo(ViewState state)
	{
		// None is ignored, so the view keeps its current state.
		if (state != ViewState.None)
		{
			currentState = state;
			RefreshView();
		}
	}

	public bool isLanmezaPic(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			return false;
		}
		// Both comparisons ignore case, so "lanmeza" also matches.
		if (string.Compare(s, "Lanmeza", true) == 0)
		{
			return true;
		}
		if (string.Compare(s, "2", true) == 0)
		{
			return true;
		}
		return false;
	}

	public List<string> filterUrls(List<string> others)
	{
		List<string> list = new List<string>();
		foreach (string other in others)
		{
			// Each entry must be an absolute URI, because the Uri constructor throws on relative
			// strings. Only file URIs are kept, and only when the folder segment before the last
			// segment matches isLanmezaPic.
			Uri uri = new Uri(other);
			if (!uri.IsFile)
			{
				continue;
			}
			string[] segments = uri.Segments;
			if (segments.Length > 2)
			{
				string folder = segments[segments.Length - 2];
				if (isLanmezaPic(folder))
				{
					list.Add(other);
				}
			}
		}
		return list;
	}

	public void LoadImage(string self, List<string> others)
	{
		StartCoroutine(loadImages(self, others));
	}

	private IEnumerator loadImages(string self, List<string> others)
	{
		// All grid work runs before the first yield, so it finishes inside the StartCoroutine
		// call.
		foreach (GameObject portrait in portraits)
		{
			UnityEngine.Object.Destroy(portrait);
		}
		portraits.Clear();
		int childCount = grid.transform.childCount;
		// Children are walked backward and detached before Destroy, because Destroy takes effect
		// later; detaching keeps Reposition from counting the old tiles.
		for (int j = childCount - 1; j >= 0; j--)
		{
			Transform child = grid.transform.GetChild(j);
			child.parent = null;
			UnityEngine.Object.Destroy(child.gameObject);
		}
		bool hasSelfImage = false;
		if (ssPlayerInfo.Instance != null && !string.IsNullOrEmpty(self))
		{
			// The self tile is named "0" and starts selected. Sample tiles are named "1", "2" and
			// so on, and are added only in Modify.
			GameObject selfTile = UnityEngine.Object.Instantiate(Resources.Load("UI/Ieod/ItemPortrait"), Vector3.zero, Quaternion.identity) as GameObject;
			if (selfTile != null)
			{
				ItemPortriat selfPortrait = selfTile.GetComponent<ItemPortriat>();
				if (selfPortrait != null)
				{
					selfPortrait.Init(base.gameObject, self, true);
					selfTile.transform.parent = grid.transform;
					selfTile.transform.localScale = Vector3.one;
					selfTile.name = 0.ToString();
					portraits.Add(selfTile);
					hasSelfImage = true;
				}
			}
		}
		if (currentState == ViewState.Modify)
		{
			int sampleIndex = 0;
			if (others != null)
			{
				foreach (string url in others)
				{
					GameObject sampleTile = UnityEngine.Object.Instantiate(Resources.Load("UI/Ieod/ItemPortrait"), Vector3.zero, Quaternion.identity) as GameObject;
					if (sampleTile != null)
					{
						ItemPortriat samplePortrait = sampleTile.GetComponent<ItemPortriat>();
						if (samplePortrait == null)
						{
							UnityEngine.Object.Destroy(sampleTile);
						}
						else
						{
							// The first sample tile is preselected only when no self tile exists,
							// so exactly one tile starts selected if any were built. sampleIndex keeps
							// counting past tiles that were destroyed, so a broken first prefab
							// leaves nothing preselected.
							samplePortrait.Init(base.gameObject, url, sampleIndex == 0 && !hasSelfImage);
							sampleTile.transform.parent = grid.transform;
							sampleTile.transform.localScale = Vector3.one;
							sampleTile.name = (sampleIndex + 1).ToString();
							portraits.Add(sampleTile);
						}
						// Counts every instantiated sample tile, including ones destroyed for
						// lacking the component.
						sampleIndex++;
					}
				}
			}
		}
		grid.Reposition();
		drag.RestrictWithinBounds();
		drag.ResetPosition();
		yield return null;
	}

	public void AdjustPosition()
	{
		Vector4 clipRange = drag.panel.clipRange;
		clipRange.y = 0f;
		// Puts the clip origin at 0,0 and the panel at x 85, y 0; Start calls this once.
		clipRange.x = 0f;
		drag.panel.clipRange = clipRange;
		Vector3 localPosition = drag.transform.localPosition;
		localPosition.y = 0f;
		localPosition.x = 85f;
		drag.transform.localPosition = localPosition;
	}

	public void Update()
	{
	}

	public void OnSelect(GameObject obj)
	{
		// First clears every tile, then selects only the tile equal to obj. If obj is not in the
		// list, no tile is left selected.
		foreach (GameObject portrait in portraits)
		{
			ItemPortriat component = portrait.GetComponent<ItemPortriat>();
			component.Selected = false;
		}
		foreach (GameObject portrait in portraits)
		{
			ItemPortriat component = portrait.GetComponent<ItemPortriat>();
			component.Selected = portrait == obj;
		}
	}

	private void EndTask()
	{
		// Finishes the current task only when player info exists; OnCancel and OnBack both run
		// this before leaving the menu.
		if (ssPlayerInfo.Instance != null)
		{
			ssPlayerInfo.Instance.FinishCurrentTask();
		}
	}

	public void OnCancel()
	{
		EndTask();
		MenuGo_OnBack();
	}

	private void OnGetAward()
	{
		// OnGetAward and OnOK both submit through the same validation and update path.
		RequestUpdateUserInfo();
	}

	public void OnBack()
	{
		EndTask();
		MenuGo_OnBack();
	}

	private void OnChange()
	{
		SwitchTo(ViewState.Modify);
	}

	private void OnLater()
	{
		SwitchTo(ViewState.Show);
	}

	private void OnOK()
	{
		RequestUpdateUserInfo();
	}

	public bool IsEmail(string strEmail)
	{
		// The pattern has no anchors, so a matching address anywhere between word boundaries in
		// the string is enough.
		return Regex.IsMatch(strEmail, "\\b[A-Z0-9._%+-]+@[A-Z0-9.-]+\\.[A-Z]{2,6}\\b");
	}

	public bool ContainSpecialCharacter(string name)
	{
		// True when the name contains '@', '/' or '\', for example "bob/x".
		return name.IndexOfAny("@/\\".ToCharArray()) >= 0;
	}
}
