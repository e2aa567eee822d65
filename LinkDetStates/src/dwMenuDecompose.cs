/*
 * Shows a popup that lists the materials a drift car will give when broken down, then asks the
 * server to break the car down and applies the result. Creat tears down any earlier popup,
 * instantiates the prefab under the UI camera, stores it in the static m_Current and fills the
 * grid from the server-provided parameter. m_sellPara keeps that parameter, so the later bag
 * check, the granted awards and the item taps all read the same list. The decompose button reaches
 * OnGetAll, which may ask for confirmation; ReqSellDriftCarPara checks bag space before sending,
 * and ResSellDriftCarPara applies the rewards, removes the car and refreshes the garage views.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;
using Protocol;

public class dwMenuDecompose : MonoBehaviour
{
	/// <summary>
	/// Only one popup is tracked at a time; Creat and ReleaseObject set it, and several handlers
	/// return early when it is null.
	/// </summary>
	public static dwMenuDecompose m_Current = null;

	public UIPanel m_Panel; //进度条试图  
	public UIGrid m_Grid; //物品格子容器  
	public UILabel m_UIText;

	/// <summary>
	/// Rows spawned for the current list; Reset destroys them before a new list is built.
	/// </summary>
	private List<GameObject> m_ItemList = new List<GameObject>();
	/// <summary>
	/// Filled from the car info just before the request is sent, so the success message can still
	/// name the car after its local info is deleted.
	/// </summary>
	private uint carItemID = 0; //车辆itemid
	private CSResGetDriftCarDeposePara m_sellPara = new CSResGetDriftCarDeposePara();
	/// <summary>
	/// RepositionGrid uses these three offsets to put the panel back at its starting scroll
	/// position.
	/// </summary>
	private float startPanelY = -51;  //每行Item起始间隔 
	private float startPanelX = 406;
	private float startPanelClipY = 74;
	//初始化脚本状态 
	public static void Creat(CSResGetDriftCarDeposePara sellDriftCarPara)
	{
		// The previous popup is torn down first so m_Current never points at a stale one.
		ReleaseObject();
		//加载资源 
		GameObject prefabObject = Instantiate(Resources.Load("UI/DriftWorld/dwMenuDecompose")) as GameObject;
		GameObject oRoot = ssGame.UICamera.gameObject;

		// Parenting and the z of -20 apply only when the UI camera object exists; otherwise the
		// prefab keeps its own transform.
		if (oRoot != null)
		{
			prefabObject.transform.parent = oRoot.transform;
			prefabObject.transform.localPosition = new Vector3(0, 0, -20);
			prefabObject.transform.localRotation = Quaternion.identity;
			prefabObject.transform.localScale = Vector3.one;
		}

		dwMenuDecompose rewardController = prefabObject.GetComponent<dwMenuDecompose>();
		m_Current = rewardController;

		// A null parameter leaves the popup shown with an empty grid.
		if (m_Current != null && sellDriftCarPara != null)
		{
			m_Current.OnShowLoginAward(sellDriftCarPara);
		}
	}

	//小物品容器生成 
	public void OnShowLoginAward(CSResGetDriftCarDeposePara Sellpara)
	{
		if (m_Current == null)
		{
			return;
		}

		// Reset also sets m_sellPara to null, so the assignment below has to come after it.
		Reset();

		if (m_UIText)
		{
			m_UIText.text = Localization.instance.Get("dwDecomposeText");
		}

		m_sellPara = Sellpara;
		// Only the first bMaterialNum entries are read. Entries with zero count or no item value
		// are skipped, so the grid can hold fewer rows than materials.
		for (int i = 0; i < Sellpara.bMaterialNum; i++)
		{
			THINGTYPE thingType;
			int count;
			ENMAWARDCONTENTTYPE wcType;
			string icon = ssUtil.GetAwardTypeAndCount(Sellpara.astAwardInfo[i], out count, out wcType, out thingType);
			if (count > 0 && Sellpara.astAwardInfo[i].stContent.stItemValue != null)
			{
				uint itemID = Sellpara.astAwardInfo[i].stContent.stItemValue.dwItemID;
				byte star = (byte)Sellpara.astAwardInfo[i].stContent.stItemValue.iExtraPara1;
				int level = Sellpara.astAwardInfo[i].stContent.stItemValue.iExtraPara2;
				GameObject temp = Instantiate(Resources.Load("UI/DriftWorld/dwItemDecompose")) as GameObject;
				if (temp)
				{
					temp.transform.parent = m_Grid.transform;
					temp.transform.localPosition = Vector3.zero;
					temp.transform.localScale = Vector3.one;
					// Redirecting the row's button messages here is what makes a tap on a row call
					// OnClickItem.
					UIButtonMessage[] comps = temp.GetComponentsInChildren<UIButtonMessage>();
					foreach (UIButtonMessage comp in comps)
					{
						comp.target = this.gameObject;
					}


					temp.GetComponent<dwItem>().InitItem(Sellpara.astAwardInfo[i].stContent.stItemValue.dwItemID,
					                                     thingType, count, level, false, star, false, true, false, false);

					// The row is named after its index in astAwardInfo, not its grid position, so
					// a row named "3" still maps to entry 3 even when earlier entries were
					// skipped.
					temp.name = i.ToString();
					m_ItemList.Add(temp);
				}
			}
		}
		RepositionGrid();
	}

	private void RepositionGrid()
	{
		m_Grid.Reposition();
		// The drag spring is stopped so it cannot pull the panel away. Then the panel is set to x
		// = -406, y = 51 with a clip centre of (406, -74), which shows the list from its start.
		m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
		m_Panel.transform.localPosition = new Vector3(-startPanelX, -startPanelY, m_Panel.transform.localPosition.z);
		m_Panel.clipRange = new Vector4(startPanelX, -startPanelClipY, m_Panel.clipRange.z, m_Panel.clipRange.w);
	}

	private void Reset()
	{
		carItemID = 0;
		m_sellPara = null;
		foreach (GameObject temp in m_ItemList)
		{
			if (temp)
				temp.transform.parent = null;
			// Destroy only takes effect at the end of the frame, so rows are detached first;
			// otherwise the Reposition below would still lay them out.
			Destroy(temp);
		}
		m_ItemList.Clear();
		m_Grid.Reposition();
	}

	void OnGetAll()
	{
		if (dwMenuDriftCarGarage.m_carInstanceID != 0)
		{
			uint _itemid = dwPlayerDriftCarMgr.GetItemID(dwMenuDriftCarGarage.m_carInstanceID);
			// Cars whose item ID is 1400000 or more go through an OK/Cancel popup whose OK calls
			// ReqSellDriftCarPara; other cars send at once. With no selected car (instance ID 0)
			// nothing happens.
			if(_itemid != 0 && _itemid >= 1400000){
				MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ReqSellDriftCarPara, null, Localization.instance.Get("dwDecomposeFourLevelCar"));
			}else{
				ReqSellDriftCarPara();
			}
		}
	}

	private void ReqSellDriftCarPara()
	{
		if (m_Current == null)
		{
			return;
		}

		bool bCarTrunkItemBagFull = false;
		bool bDriftCarBagFull = false;

		if (m_sellPara != null)
		{
			// Every material is checked; when both bags are full, the trunk popup wins because it
			// is tested first.
			for (int i = 0; i < m_sellPara.bMaterialNum; i++)
			{
				ssBagCapacityMgr.eItemBagState itemBagState = ssBagCapacityMgr.CheckBagStateByAward(m_sellPara.astAwardInfo[i]);

				if (itemBagState == ssBagCapacityMgr.eItemBagState.state_DriftWorldItemBagFull)
				{
					bCarTrunkItemBagFull = true;
				}
				else if (itemBagState == ssBagCapacityMgr.eItemBagState.state_DriftCarBagFull)
				{
					bDriftCarBagFull = true;
				}
			}
		}

		if (bCarTrunkItemBagFull)
		{
			// Neither button sends the request: OK jumps to the trunk and Cancel closes this
			// popup.
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnJumpTrunk, ReleaseObject, Localization.instance.Get("dwMailDriftWorldItemBagFull"));
			return;
		}
		else if (bDriftCarBagFull)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnJumpGarage, ReleaseObject, Localization.instance.Get("dwMailDriftCarBagFull"));
			return;
		}

		Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSMSGID_REQ_SELLDRIFTCAR);
		Protocol.CSReqSellDriftCarPara para = msg.stMsgPara.stCSReqSellDriftCarPara;

		if (dwMenuDriftCarGarage.m_carInstanceID != 0)
		{
			para.ullInstID = dwMenuDriftCarGarage.m_carInstanceID;
			DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(dwMenuDriftCarGarage.m_carInstanceID);
			carItemID = carInfo.dwCarID;
			para.dwCarID = carInfo.dwCarID;
			Network.Instance.SendCSMsg(ref msg, ResSellDriftCarPara, null);
			// The loading overlay stays until the response handler releases it.
			MenuLoading.Create("");
		}
	}

	void ResSellDriftCarPara(CSMsgResult result, Protocol.CSMsg msg)
	{
		// It is released before the result is checked, so every response that reaches here clears
		// the overlay.
		MenuLoading.ReleaseObject();

		if (result == CSMsgResult.eCSMsgResult_Success)
		{
			Protocol.CSResSellDriftCarPara resp = msg.stMsgPara.stCSResSellDriftCarPara;
			if (ssUtil.IsSuccessfulResponse(resp.stResultInfo))
			{
				ssPlayerInfo.NewCoinFromCarDeposeNum += (int)resp.dwDrfitCarCoreTotalNum;
                
				// Rewards are added locally from the cached preview list, not from the response.
				if (m_sellPara != null)
				{
					for (int i = 0; i < m_sellPara.bMaterialNum; i++)
					{
						ssMailData.AddAwardToMe(m_sellPara.astAwardInfo[i]);
					}

					MenuComponent<dwMenuTopNav>.Refresh();
				}
				
				dwPlayerDriftCarMgr.DeleteDriftCarInfo(dwMenuDriftCarGarage.m_carInstanceID);

				//分解后显示的车型
				if (null != Garage.Instance)
				{
					Garage.Instance.NextDriftCar(1);
					Garage.Instance.RefreshDriftCarGarage();
				}

				if (MenuComponent<dwMenuCarAtlas>.HasInstance)
				{
					MenuComponent<dwMenuCarAtlas>.Refresh();
				}

				// carItemID is used here because the car's local info has just been deleted.
				MenuPopUp.Create(MenuPopUp.eStyle.Done, OnClose, null, Localization.instance.Get("Thing_Name_" + carItemID) + " " + Localization.instance.Get("dwDecomposeSuc"));
			}
			else
			{
				if (resp.stResultInfo.wID == (ushort)SSAckResult.ACKRES_DRIFTCAR_INST_CNT_NOT_SAME)
				{
					// For this result the OK button calls ssPlayerInfo.Relogin.
					MenuPopUp.Create(MenuPopUp.eStyle.Done, ssPlayerInfo.Relogin, null, Localization.instance.Get("dwDecomposeNeedGetDriftCarInfo"));
				}
				else if (resp.stResultInfo.wID == (ushort)SSAckResult.ACKRES_DELETE_DRIFTCAR_FAIL)
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwDecomposeDeleteCarFailed"));
				}
				else if (resp.stResultInfo.wID == (ushort)SSAckResult.ACKRES_DRIFTCAR_ADD_EXP_FAIL)
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwDecomposeCarGiveExpFailed"));
				}
				else
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, ssUtil.GetTipsString(resp.stResultInfo));
				}
			}
		}
	}

	static private void OnJumpTrunk()
	{
		ReleaseObject();
		// The current state is stored before switching so the top nav knows where the jump came
		// from.
		dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CAR_TRUNK);
	}

	void OnJumpGarage()
	{
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CARATLAS);
	}

	private void OnClickItem(GameObject sender)
	{
		if (m_Current == null)
		{
			return;
		}

		// Reads back the index stored in the row name; a non-numeric name would make Parse throw.
		uint index = uint.Parse(sender.name);
		if (m_sellPara != null)
		{
			if (index >= 0 && index < m_sellPara.bMaterialNum)
			{
				if (m_sellPara.astAwardInfo[index].stContent.stItemValue != null)
				{
					uint itemID = m_sellPara.astAwardInfo[index].stContent.stItemValue.dwItemID;
					sbyte thingType = ssPlayerProfile.Instance.m_ThingData[itemID].chType;
					// Only drift car and car debris items open a tip; taps on other materials do
					// nothing.
					if (thingType == (sbyte)THINGTYPE.THING_TYPE_DRIFTCAR || thingType == (sbyte)THINGTYPE.THING_TYPE_DRIFTCAR_DEBRIS)
					{
						GameObject temp = Instantiate(Resources.Load("UI/DriftWorld/dwCarTips")) as GameObject;
						// The tip is parented to this popup, so it is destroyed along with it.
						temp.transform.parent = transform;
						temp.transform.localScale = Vector3.one;
						temp.transform.localPosition = new Vector3(0, 0, -20);
						temp.GetComponent<dwCarTips>().Init(itemID, (THINGTYPE)thingType, 0, 0);
					}
				}
			}
		}
	}

	private void OnClose()
	{
		ReleaseObject();
	}

	public static void ReleaseObject()
	{
		if (m_Current != null)
		{
			// Destroying the root also removes the spawned rows, since they are its children.
			Destroy(m_Current.gameObject);
			m_Current = null;
		}
	}
}
