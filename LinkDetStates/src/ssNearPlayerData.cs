/*
 * Uploads the player's position to the server and, once the server accepts it, fetches a list of
 * nearby players into a static dictionary keyed by UID. There are two entry points that send the
 * same position message. One sends caller-given coordinates. The other reads coordinates from
 * WGPlatform only when its result code matches eConst.e1, and always attaches cell and Wi-Fi data.
 * Both entry points share one response handler, which chains to the nearby-list request. Each
 * request opens a loading menu that its response handler releases.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;
using System.Collections;

public class ssNearPlayerData
{
	/// <summary>
	/// Holds the latest nearby-player page. It is cleared and refilled on each successful list
	/// response, so if a UID repeats in one response, its last entry wins.
	/// </summary>
	public static Dictionary<uint, LBSPlayerDetail> m_NearPlayerList = new Dictionary<uint, LBSPlayerDetail>();

	private static float LocationStartTime;

	public static void StartGetLocation()
	{
	}
	
	private static void GetLocationSuccess(int resultCode)
	{
	}
	
	private static void GetLocationFail(int resultCode)
	{
	}
	
	private static IEnumerator GetLocationFromEngine()
	{
		yield return null;
	}

	/// <summary>
	/// Always marks the location as present and sends only the coordinates, with no cell or Wi-Fi
	/// data.
	/// </summary>
	public static void RequestSetPlayerPosition(double longitude, double latitude)
	{
		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_CS_SET_PLAYER_POSITION);

		CSReqSetPlayerPositionPara para = msg.stMsgPara.stReqSetPlayerPositionPara;
		para.stPositionInfo.bIsLocationExist = 1;
		para.stPositionInfo.stLBSLocation.dLongitude = longitude;
		para.stPositionInfo.stLBSLocation.dLatitude = latitude;
		Network.Instance.SendCSMsg(ref msg, ResponseSetPlayerPosition);
		MenuLoading.Create(Localization.instance.Get("LocationUploading"));
	}

	/// <summary>
	/// Only a result code equal to eConst.e1 counts as a usable fix. Any other code sends the flag
	/// as e0 and leaves the coordinates unset.
	/// </summary>
	public static void RequestSetPlayerPosition(int resultCode)
	{
		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_CS_SET_PLAYER_POSITION);

		CSReqSetPlayerPositionPara para = msg.stMsgPara.stReqSetPlayerPositionPara;

		bool isLocationExist = false;

		if( (int)eConst.e1 == (int)resultCode)
		{
			isLocationExist = true;
			
			double longitude = WGPlatform.GetLongitude();
			double latitude = WGPlatform.GetLatitude();
			para.stPositionInfo.stLBSLocation.dLongitude = longitude;
			para.stPositionInfo.stLBSLocation.dLatitude = latitude;
		}

		para.stPositionInfo.bIsLocationExist = (byte)(isLocationExist ? eConst.e1 : eConst.e0);
		
		// Cell and Wi-Fi data are filled on both branches, so the server still gets them when no
		// location exists.
		WGPlatform.GetCellInfo(ref para.stPositionInfo);
		WGPlatform.GetWifiInfo(ref para.stPositionInfo);
		
		Network.Instance.SendCSMsg(ref msg, ResponseSetPlayerPosition);
		MenuLoading.Create(Localization.instance.Get("LocationUploading"));
	}
	
	private static void ResponseSetPlayerPosition(CSMsgResult result, CSMsg msg)
	{		
		// The loading menu is released before any branch, so it closes on success, on server error
		// and on network failure alike.
		MenuLoading.ReleaseObject();
		
		if (result == CSMsgResult.Done)
		{
			CSResSetPlayerPositionPara para = msg.stMsgPara.stResSetPlayerPositionPara;
			
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				// A successful upload leads straight to fetching the first page of nearby players,
				// from index 0 with up to 10 entries.
				RequestGetNearPlayerList(0, 10);
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "", ssUtil.GetTipsString(para.stResultInfo));
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(true);
		}
	}
	
	private static void RequestGetNearPlayerList(int start, int num)
	{
		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_CS_GET_NEARPLAYERLIST);
		
		CSReqGetNearPlayerListPara para = msg.stMsgPara.stReqGetNearPlayerListPara;
		para.iStartIdx = start;
		// The count is cast to byte, so values above 255 wrap; for example, 300 becomes 44.
		para.bGetNum = (byte)num;
		
		Network.Instance.SendCSMsg(ref msg, ResponseGetNearPlayerList);
		MenuLoading.Create(Localization.instance.Get("GetNearPlayer"));
	}
	
	private static void ResponseGetNearPlayerList(CSMsgResult result, CSMsg msg)
	{		
		MenuLoading.ReleaseObject();
		
		if (result == CSMsgResult.Done)
		{
			CSResGetNearPlayerListPara para = msg.stMsgPara.stResGetNearPlayerListPara;
			
			if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
			{
				// The timer is stamped only on a successful list fetch.
				MenuLocation.m_GetLocationTimer = Time.realtimeSinceStartup;

				m_NearPlayerList.Clear();
				// bPlayerNum bounds the read. If it is zero, the dictionary ends up empty.
				for (int i = 0; i < para.bPlayerNum; i++)
				{
					uint uid = para.astLBSPlayerDetail[i].stPlayerVisibleBaseInfoForLbsList.dwUID;
					m_NearPlayerList[uid] = para.astLBSPlayerDetail[i];
				}
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, "", "", Localization.instance.Get("GetNearPlayerFailed"));
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(true);
		}
	}
}
