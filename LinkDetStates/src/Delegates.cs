/*
 * Declares the callback delegate types the program passes around for QTE results, loading,
 * purchases, friend lists, collisions, drift ends and vehicle events; these are signatures only,
 * with no logic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void NSSQTEResultProc(IQTEResult result);
public delegate void NpcDestroyCallBack(ssNPCVehicle destroyedVehicle);
public delegate void NssVehicleActionTerminateCallback();
/// <summary>
/// Returns an IEnumerator, so a handler is written as an iterator method and can be run as a Unity
/// coroutine.
/// </summary>
public delegate IEnumerator OnCustomLoading();
public delegate void OnDiamondPurchaseDelegate(ProductInfo item, int type);
public delegate void OnFacebookLogin(FacebookWebAuthRes res);
/// <summary>
/// url and id default to null and 0, so a caller may invoke the handler with only the success flag
/// and the texture.
/// </summary>
public delegate void OnFinishDownloadTexture(bool bSuccess, Texture2D texture, string url = null, uint id = 0);
public delegate void OnFriendInviteResponse(List<Protocol.OutgameFriendInfo> data);
public delegate Transform OnLoadMoreDelegate(Transform trans);
public delegate void OnMessage(ItemAllRank sender);
public delegate void OnPurchaseDelegate(SSRes.Commodity item, int type);
public delegate void OnResponseProductInfo(ProductInfo[] info);
public delegate void OnSceneTransitionComplete();
public delegate void OnSlideDelegate(SideRankAniControl.SlideState state);
public delegate bool OnToggleChangeCallback(UIToggleButton sender, bool state);
public delegate void PlayJoltAnimation();
public delegate void RaceCarCollideProc(RaceCarCollisionInfo cinfo);
public delegate void ReceiveFriendListDelegate(CSMsgResult result, Protocol.CSMsg msg);
public delegate void RefreshItemDelegate(Transform child);
public delegate void ResManagerEventDelegate(WWWRequestHandle handler);
public delegate void SendFriendHeartDelegate(ssPlayerInfo.SendHeartResponseType type);
public delegate void SetPrivacyFlagDelegate(bool success);
/// <summary>
/// param defaults to 0f, so a caller can pass only the active flag; the handler answers with a
/// bool.
/// </summary>
public delegate bool SpecialBufferHandler(bool bActive, float param = 0f);
public delegate void StatusDelegate();
/// <summary>
/// The constraints require T to implement SSRes.tsf4g_csharp_interface and to have a public
/// parameterless constructor, so generic code can create T instances with new T().
/// </summary>
public delegate void TDRResLoadDelegate<T>(T[] parsedDataArray) where T : SSRes.tsf4g_csharp_interface, new();
public delegate void TaskFinishDelegate();
/// <summary>
/// T must derive from MonoBehaviour; the handler returns a bool for each item it is given.
/// </summary>
public delegate bool TypedFilterDelegate<T>(T item) where T : MonoBehaviour;
public delegate void UpdateFriendListDelegate(CSMsgResult result, Protocol.CSMsg msg);
public delegate void VehicleDriftEndCallback(VehicleDriftEndInfo dinfo);
public delegate void callback();
/// <summary>
/// moveY is passed by ref, so any value the handler writes is seen by the caller after the call.
/// </summary>
public delegate void delegateCheckLand(ssVehicle vehicle, ref float moveY);
public delegate void delegatePauseCallback();
public delegate bool irQTEHandleInput();
public delegate void irQTEHandlePreActive();
public delegate void irQTEHandleResult(Protocol.IR_RACESTART_QTERESULT result, uint guid);
