/*
 * Static wrapper over an embedded web view SDK. OpenForum either shows the URL inside the web view
 * or, for a non-empty URL, asks the SDK for a ticket; GotTicket then opens the ticketed URL in the
 * external browser. RequestStatus caches the view's open and navigation flags and notifies one
 * stored callback.
 */
using UnityEngine;

public class ForumBridge {

	public static bool IsOpen { get { return isOpen; } }
	public static bool CanGoBack { get { return canGoBack; } }
	public static bool CanGoForward { get { return canGoForward; } }

	private static bool isOpen = false;
	private static bool canGoBack = false;
	private static bool canGoForward = false;

	private static StatusDelegate OnStatusCallback = null;

	private static string targetUrl = string.Empty;

	public static void OpenForum(string url, bool webview = false)
	{
		if(webview){
			Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMWebViewLite>.Instance.OpenUrl(url, false, false);
			isOpen = true;
		}
		else{
			if(string.IsNullOrEmpty(url))
				return;
			targetUrl = url;
			Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMWebViewLite>.Instance.GetTicket(GotTicket);
		}		
	}

	public static void GotTicket(Tencent.iMSDK.IMWebViewTicketResult result)
	{
		if(string.IsNullOrEmpty(targetUrl))
			return;

		if(result.RetCode == 1){
			string fullUrl = targetUrl;
			// Joined with '&', so targetUrl needs its own query string for the ticket to form a
			// valid parameter.
			fullUrl += "&sTicket=" + result.Ticket;
			Application.OpenURL(fullUrl);
		}
	} 

	public static void GoBack()
	{
		Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMWebViewLite>.Instance.GoBack();
	}

	public static void CloseForum()
	{
		Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMWebViewLite>.Instance.Close();
		isOpen = false;
	}

	public static void RequestStatus(StatusDelegate callback)
	{
		// Replaces any earlier callback, so only the latest requester is notified.
		OnStatusCallback = callback;
		Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMWebViewLite>.Instance.GetStatus(OnStatus);
	}
	
	private static void OnStatus(Tencent.iMSDK.IMWebViewStatusResult result)
	{
		if(result.RetCode == 1){
			isOpen = result.IsOpen;
			canGoBack = result.CanGoBack;
			canGoForward = result.CanGoForward;
			if(OnStatusCallback != null)
				OnStatusCallback();
		}else{
			// On failure the view is closed and the callback is not called, so the cached flags
			// keep their old values.
			Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMWebViewLite>.Instance.Close();
		}
	}
}
