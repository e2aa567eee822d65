/*
 * Shows a URL in a native web view sized from the m_WebViewBG sprite and stores the user's answer
 * in PlayerPrefs under "AgreePrivacy": 0 when closed, 1 when agreed. Only agreeing runs the
 * callback passed to Show.
 */
using UnityEngine;

public class MenuWebPrivacy : MonoBehaviour
{
	public UISlicedSprite m_WebViewBG;
	public GameObject m_LoadingIndicator;
	public delegate void CallbackAgree();
	
	private CallbackAgree m_Callback;
	
	private int m_WebViewWidth = -1;
	private int m_WebViewHeight = -1;
	
	public void Show(string url, CallbackAgree callback)
	{
		gameObject.SetActiveRecursively(true);
		m_Callback = callback;

		// The size is computed once and cached, with -1 meaning not yet computed. localScale is in
		// UIRoot units, so multiplying by Screen.height / activeHeight gives pixels; e.g. a scale
		// of 600 with activeHeight 640 on a 1280-pixel screen gives 1200.
		if(m_WebViewWidth < 0 || m_WebViewHeight < 0)
		{
			//### Hack: Calculate the width/height of Webview here!
			UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
			
			m_WebViewWidth = Mathf.RoundToInt(m_WebViewBG.transform.localScale.x);
			m_WebViewHeight = Mathf.RoundToInt(m_WebViewBG.transform.localScale.y);
			
			int height = Screen.height;
			float coef = 1.0f;
			coef = (float)height / root.activeHeight;
			
			m_WebViewWidth = Mathf.RoundToInt(m_WebViewWidth * coef);
			m_WebViewHeight = Mathf.RoundToInt(m_WebViewHeight * coef);
		}

		Utility.LaunchWebView(url, m_WebViewWidth, m_WebViewHeight);
	}

	private void OnFinishLoad()
	{
		if(m_LoadingIndicator != null)
		{
			m_LoadingIndicator.SetActiveRecursively(false);
		}
	}

	public void Close()
	{
		Utility.CloseWebView();
		gameObject.SetActiveRecursively(false);
	}

	private void OnClose()
	{
		PlayerPrefs.SetInt("AgreePrivacy", 0);
		Close();
	}

	private void OnAgree()
	{
		PlayerPrefs.SetInt("AgreePrivacy", 1);
		Close();
		if(m_Callback != null)
		{
			m_Callback();
		}
	}
}
