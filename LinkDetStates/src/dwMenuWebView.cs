/*
 * Shows URLs one at a time in a native web view sized to the background sprite. ShowURL adds URLs
 * to a queue, and _CheckQueue takes one out only while nothing is showing. Close and ForceClose
 * call _CheckQueue again to show the next page, and OnEnable does the same when the menu comes
 * back. Guild movement is turned off in Awake and back on when the view closes, unless the
 * announcement roll is showing. The m_isFirst and m_IsFirstChangeWorld flags finish a player task
 * once the last queued page is closed.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dwMenuWebView : MenuComponent<dwMenuWebView>
{
    public class ShowPara 
    {
        public String murl;
        public ShowPara(String url)
        {
            murl = url;
        }
    }

    public UISlicedSprite m_WebViewBG;
    public GameObject m_LoadingIndicator;
    public GameObject m_Return;
    public GameObject m_ADBoard;

    /// <summary>
    /// -1 marks the size as not yet computed. _Show works it out once and keeps it.
    /// </summary>
    int m_WebViewWidth = -1;
    int m_WebViewHeight = -1;
    bool m_HasReturnButton = false;

    /// <summary>
    /// True while the native web view is open. It blocks _CheckQueue from showing another page.
    /// </summary>
    bool msThisShow = false;
    bool m_isFirst;
    bool m_IsFirstChangeWorld;

    Queue<ShowPara> m_ShowParaQueue = new Queue<ShowPara>();

    public override void RebuildWidget()
    {
    }

    void Awake()
    {
        if (Guild.Instance != null)
        {
            Guild.Instance.enableMove = false;
        }
        gameObject.name = "dwMenuWebView";
    }

    private void _PushQueue(string url)
    {
        m_ShowParaQueue.Enqueue(new ShowPara(url));
        _CheckQueue();
    }

    private void _CheckQueue()
    {
        if (!msThisShow && m_ShowParaQueue.Count > 0)
        {
            ShowPara ss = m_ShowParaQueue.Dequeue();
            // While in a drift game the taken entry is dropped and not shown.
            if ((ssGame.Instance.InGameMode && ssGame.Instance.InDriftGame) == false)
            {
                _Show(ss.murl);
            }
        }
    }

    private void _Show(string url)
    {
        // Turns the sprite's UI-unit scale into screen pixels using the UIRoot height rule. For
        // example, with a manual height of 640 on a 1280-pixel screen, an 800x480 sprite gives a
        // 1600x960 view.
        if (m_WebViewWidth < 0 || m_WebViewHeight < 0)
        {
            UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
            m_WebViewWidth = Mathf.RoundToInt(m_WebViewBG.transform.localScale.x);
            m_WebViewHeight = Mathf.RoundToInt(m_WebViewBG.transform.localScale.y);
            int height = Screen.height;
            float pixelSizeAdjustment = 1f;
            if (root.automatic)
            {
                if (height > root.maximumHeight)
                {
                    pixelSizeAdjustment = (float)height / (float)root.maximumHeight;
                }
                else if (height < root.minimumHeight)
                {
                    pixelSizeAdjustment = (float)height / (float)root.minimumHeight;
                }
            }
            else
            {
                pixelSizeAdjustment = (float)height / (float)root.manualHeight;
            }
            m_WebViewWidth = Mathf.RoundToInt(m_WebViewWidth * pixelSizeAdjustment);
            m_WebViewHeight = Mathf.RoundToInt(m_WebViewHeight * pixelSizeAdjustment);
        }

        msThisShow = true;
        Utility.LaunchWebView(url, m_WebViewWidth, m_WebViewHeight);
        Visable(true);
        // The ad board appears only when a return button was asked for. The back button stays
        // hidden until RefleshBackButton receives "true".
        m_ADBoard.SetActiveRecursively(m_HasReturnButton);
        m_Return.SetActiveRecursively(false);
    }

    public void ShowURL(string url, bool HasReturnButton = false, bool IsFirst = false, bool IsFirstChangeWorld = false)
    {
        // While a popup is showing, the call closes the view and does not queue anything. The
        // flags checked here are the ones kept from an earlier call.
        if (MenuPopUp.IsShow)
        {
            if (true == m_isFirst)
            {
                if (m_ShowParaQueue.Count == 0)
                {
                    ssPlayerInfo.Instance.FinishCurrentTask();
                }
            }                  
            if(true == m_IsFirstChangeWorld)
            {
                if (m_ShowParaQueue.Count == 0)
                {
                    ssPlayerInfo.Instance.FinishCurrentADTask();
                }
            }
            _CloseView();
            return;
        }
        if (!string.IsNullOrEmpty(url))
        {
            // This is set before the push because _PushQueue may call _Show at once, and _Show
            // reads it.
            m_HasReturnButton = HasReturnButton;
            _PushQueue(url);
        }

        m_isFirst = IsFirst;
        m_IsFirstChangeWorld = IsFirstChangeWorld;
    }

    void OnFinishLoad()
    {
        if (m_LoadingIndicator != null)
        {
            m_LoadingIndicator.SetActiveRecursively(false);
        }
    }

    public void Close()
    {
        if (msThisShow)
        {
            ForceClose();
        }
    }

    public void ForceClose()
    {
        _CloseView();
        _CheckQueue();
    }

    private void _CloseView()
    {
        if ((Guild.Instance != null) && (MenuAnnouncementRoll.IsShow == false))
        {
            Guild.Instance.enableMove = true;
        }

        Utility.CloseWebView();
        msThisShow = false;
        Visable(false);
    }

    /// <summary>
    /// Finishes at most one task, and only once no page is left in the queue.
    /// </summary>
    void OnClose()
    {
        if (true == m_isFirst)
        {
            if (m_ShowParaQueue.Count == 0)
            {
                ssPlayerInfo.Instance.FinishCurrentTask();
            }
        }
        else if(true == m_IsFirstChangeWorld)
        {
            if (m_ShowParaQueue.Count == 0)
            {
                ssPlayerInfo.Instance.FinishCurrentADTask();
            }
        }
        Close();
    }

    /// <summary>
    /// Closes the native view without moving the queue forward. OnEnable picks the queue up again.
    /// </summary>
    void OnDisable()
    {
        if (msThisShow)
        {
            _CloseView();
        }
    }

    void OnEnable()
    {
        _CheckQueue();
    }

    void RefleshBackButton(string flag)
    {
        if (flag == "true")
            m_Return.SetActiveRecursively(true);
        else
            m_Return.SetActiveRecursively(false);
    }

    void OnReturn()
    {
        if (msThisShow)
        {
            Utility.GobackWebView();     
        }
    }
}
