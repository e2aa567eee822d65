/*
 * Queues URLs and shows them one at a time in the IMWebViewLite view, sized from m_WebViewBG.
 * ShowURL enqueues a URL, and _CheckQueue opens the next entry only when nothing is shown
 * (msThisShow false) and the game is not in game mode. ForceClose hides the view and pulls the
 * next entry. Close and OnReturn first ask the view for its status asynchronously and act in their
 * callbacks. The m_isFirst and m_IsFirstChangeWorld flags make closing the last queued page finish
 * the current task or ad task.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Tencent.iMSDK;

public class MenuWebView : MenuComponent<MenuWebView>
{
	public class ShowPara
	{
		public string murl;
		
		public ShowPara(string url)
		{
			murl = url;
		}
	}
	
	public UISlicedSprite	m_WebViewBG;
	public GameObject		m_LoadingIndicator;
	public GameObject		m_Return;
	public GameObject		m_ADBoard;
	
	private bool			m_HasReturnButton;
	
	private bool msThisShow = false;
	
	private bool m_isFirst = false;
	private bool m_IsFirstChangeWorld = false;
	
	private int m_WebViewWidth = -1;
	private int m_WebViewHeight = -1;
	
	private Queue<ShowPara> m_ShowParaQueue = new Queue<ShowPara>();
	
	public override void RebuildWidget()
	{
		
	}
	
	void Awake()
	{
		this.gameObject.name = "MenuWebView";
	}
	
	void _PushQueue(string url)
	{
		m_ShowParaQueue.Enqueue(new ShowPara(url));
		_CheckQueue();
	}
	
	void _CheckQueue()
	{
		// An entry dequeued while InGameMode is true is neither shown nor put back in the queue.
		if(!msThisShow && m_ShowParaQueue.Count > 0)
		{
			ShowPara para = m_ShowParaQueue.Dequeue();

			if(!ssGame.Instance.InGameMode)
			{
				_Show(para.murl);
			}
		}
	}
	
	void _Show(string url)
	{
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
		
		msThisShow = true;

		IMWebViewLite.Instance.SetSize(m_WebViewWidth, m_WebViewHeight);
		IMWebViewLite.Instance.OpenUrl(url, false, false);
		Visable(true);
		
		// m_ADBoard follows the HasReturnButton flag from the latest ShowURL call that had a URL.
		// The return button stays hidden until RefleshBackButton receives "true".
		m_ADBoard.SetActiveRecursively(m_HasReturnButton);
		m_Return.SetActiveRecursively(false);
	}

	
	public void ShowURL(string url, bool HasReturnButton = false, bool IsFirst = false, bool IsFirstChangeWorld = false)
	{
		// While MenuPopUp.IsShow is true, this call acts as a close request: url is ignored, the
		// task is finished if the queue is empty, and the current page is force-closed.
		if(MenuPopUp.IsShow)
		{
			// the task fun'gai is reward when click close button.
			if(m_isFirst)
			{
				if(m_ShowParaQueue.Count == 0)
				{
					ssPlayerInfo.Instance.FinishCurrentTask();
				}
			}
			
			if(m_IsFirstChangeWorld)
			{
				if(m_ShowParaQueue.Count == 0)
				{
					ssPlayerInfo.Instance.FinishCurrentADTask();	
				}
			}

			ForceClose();
		}
		else
		{
			if(!string.IsNullOrEmpty(url))
			{
				m_HasReturnButton = HasReturnButton;
				_PushQueue(url);
			}
			
			// These flags are set even for a null or empty url and apply to whichever page is
			// closed next.
			m_isFirst = IsFirst;
			m_IsFirstChangeWorld = IsFirstChangeWorld;
		}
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
		if(msThisShow)
		{
			IMWebViewLite.Instance.GetStatus(CanCloseCallback);
		}
	}
	
	public void ForceClose()
	{
		IMWebViewLite.Instance.Close();
		msThisShow = false;
		Visable(false);
		
		_CheckQueue();
	}
	
	public void OnClose()

	{
		//在任务框出现的情况下关闭界面也给奖励
		if(m_isFirst)
		{
			if(m_ShowParaQueue.Count == 0)
			{
				ssPlayerInfo.Instance.FinishCurrentTask();
			}
		}
		
		if(m_IsFirstChangeWorld)
		{
			if(m_ShowParaQueue.Count == 0)
			{
				ssPlayerInfo.Instance.FinishCurrentADTask();	
			}
		}
		

		Close();
	}

	void OnDisable()
	{
		Close();	
	}

	void RefleshBackButton(string flag)
	{
		if(flag == "true")
		{
			m_Return.SetActiveRecursively(true);
		}
		else
		{
			m_Return.SetActiveRecursively(false);
		}
	}
	
	public void CanCloseCallback(IMWebViewStatusResult result)
	{
		// Closes only when the query succeeded (RetCode 1) and the view reports itself open;
		// otherwise the view stays up.
		if(result.RetCode == 1 && result.IsOpen)
		{
			ForceClose();
		}
	}
	
	public void OnReturn()
	{
		if(msThisShow)
		{
			IMWebViewLite.Instance.GetStatus(OnStatusCallback);
		}
	}
	
	public void OnStatusCallback(IMWebViewStatusResult result)
	{
		if(result.RetCode == 1)
		{
			if(result.CanGoBack)
			{
				IMWebViewLite.Instance.GoBack();
			}
			else
			{
				ForceClose();
			}
		}
	}
}
