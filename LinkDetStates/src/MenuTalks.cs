/*
 * Shows a scripted dialogue for one part id, one line at a time, in left or right speech panels
 * with a typewriter effect. ShowTalks loads the lines in config order and shows the first. Each
 * OnMoveNext call then completes the current line's typing, shows the next line, or hides the menu
 * and fires onFinished once. m_Content holds only lines not yet shown, the next at index 0:
 * Visable draws m_Content[0] and its callers remove it afterwards. m_CurrentDialog2 is the panel
 * with the latest line, and m_CurrentDialog1 the one before.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuTalks : MonoBehaviour {

    public delegate void OnFinished();
    /// <summary>
    /// Fired once when the dialogue ends or a part has no lines, then cleared, so it must be set
    /// again before each ShowTalks.
    /// </summary>
    public OnFinished onFinished;

    public GameObject m_Left;
    public GameObject m_Right;
    public UILabel m_LeftName;
    public UILabel m_LeftContent;
    public UISprite m_LeftHead;
    public UILabel m_RightName;
    public UILabel m_RightContent;

    public UISprite m_RightHead;
    GameObject m_CurrentDialog1;
    GameObject m_CurrentDialog2;
    List<SSRes.Talks> m_Content = new List<SSRes.Talks>();

    static public MenuTalks m_Menu = null;
    /// <summary>
    /// Creates the menu lazily under the garage view, else the in-game view, else the game-end
    /// view, and caches it in m_Menu.
    /// </summary>
    static public MenuTalks Instance
    {
        get
        {
            if (m_Menu == null)
            {
                GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/MenuTalks")) as GameObject;
                if (ViewGarage.Instance != null)
                {
                    obj.transform.parent = ViewGarage.Instance.transform;
                }
                else if (ViewInGame.Instance != null)
                {
                    obj.transform.parent = ViewInGame.Instance.transform;
                }
                else
                {
                    obj.transform.parent = ViewGameEnd.Instance.transform;
                }
                
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                m_Menu = obj.GetComponent<MenuTalks>();
            }
            return m_Menu;
        }
    }

    /// <summary>
    /// false hides the whole menu. true draws m_Content[0] without removing it: bDirection 0 uses
    /// the left panel and any other value the right. The drawn panel becomes m_CurrentDialog2, and
    /// the previous one moves to m_CurrentDialog1.
    /// </summary>
    public void Visable(bool visable)
    {
        if (visable == false)
        {
            this.gameObject.SetActiveRecursively(false);
        }
        else
        {
            if (m_Content.Count > 0)
            {
                SSRes.Talks currentTalk = m_Content[0];
                if (currentTalk.bDirection == 0)
                {
                    m_Left.SetActiveRecursively(true);
                    ActiveAnimation.Play(m_Left.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
                    m_LeftName.text = StringUtility.UTF8BytesToString(ref currentTalk.szNPCName);
                    m_LeftContent.text = StringUtility.UTF8BytesToString(ref currentTalk.szContent);
                    // Replacing the typewriter component restarts the typing for the new text;
                    // OnMoveNext treats an attached typewriter as a line still to complete.
                    TypewriterEffect tew = m_LeftContent.gameObject.GetComponent<TypewriterEffect>();
                    if (tew != null)
                    {
                        DestroyImmediate(tew);
                    }
                    m_LeftContent.gameObject.AddComponent<TypewriterEffect>();
                    m_LeftHead.spriteName = StringUtility.UTF8BytesToString(ref currentTalk.szHeadID);
                    m_LeftHead.MakePixelPerfect();

                    m_CurrentDialog1 = m_CurrentDialog2;
                    m_CurrentDialog2 = m_Left;
                }
                else
                {
                    m_Right.SetActiveRecursively(true);
                    ActiveAnimation.Play(m_Right.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
                    m_RightName.text = StringUtility.UTF8BytesToString(ref currentTalk.szNPCName);
                    m_RightContent.text = StringUtility.UTF8BytesToString(ref currentTalk.szContent);
                    TypewriterEffect tew = m_RightContent.gameObject.GetComponent<TypewriterEffect>();
                    if (tew != null)
                    {
                        DestroyImmediate(tew);
                    }
                    m_RightContent.gameObject.AddComponent<TypewriterEffect>();
                    m_RightHead.spriteName = StringUtility.UTF8BytesToString(ref currentTalk.szHeadID);
                    m_RightHead.MakePixelPerfect();

                    m_CurrentDialog1 = m_CurrentDialog2;
                    m_CurrentDialog2 = m_Right;
                }
            }
        }
    }

    public void ShowTalks(int partID)
    {
        // Lines are matched by iPartID and kept in config order.
        m_Content.Clear();

        for (int i = 0; i < ssPlayerProfile.Instance.m_TalksCfg.Count; i++)
        {
            SSRes.Talks playerTalks = ssPlayerProfile.Instance.m_TalksCfg[i];
            if (playerTalks.iPartID == partID)
            {
                m_Content.Add(playerTalks);
            }
        }
        if (m_Content.Count == 0)
        {
            this.gameObject.SetActiveRecursively(false);
            if (onFinished != null)
            {
                onFinished.Invoke();
                onFinished = null;
            }
            return;
        }

        // Clearing the current panel leaves m_CurrentDialog1 null after the first line is drawn.
        m_CurrentDialog2 = null;
        this.gameObject.SetActiveRecursively(true);
        m_Left.SetActiveRecursively(false);
        m_Right.SetActiveRecursively(false);
        Visable(true);
        // Both panels are reset to the centre; later lines move them to y 80 or -80.
        m_Left.transform.localPosition = Vector3.zero;
        m_Right.transform.localPosition = Vector3.zero;

        if (m_Content.Count > 0)
        {
            // Removed after drawing, so m_Content[0] is always the next unseen line.
            m_Content.RemoveAt(0);
        }
    }

    void OnMoveNext()
    {
        UnityEngine.Transform contentTrans = null;
        if (m_CurrentDialog2 != null)
        {
            contentTrans = m_CurrentDialog2.transform.Find("Content");
        }
            
        TypewriterEffect tew = null;
        if(contentTrans)
        {
            tew = contentTrans.GetComponent<TypewriterEffect>();
        }

        // A tap while typing shows the full text, jumps the Step1 animation to its end and removes
        // the typewriter, so the next tap advances.
        if (tew != null)
        {
            UILabel label = contentTrans.GetComponent<UILabel>();
            label.text = tew.mText;
            m_CurrentDialog2.GetComponent<Animation>()["Step1"].normalizedTime = 1;
            m_CurrentDialog2.GetComponent<Animation>().Sample();
            DestroyImmediate(tew);
        }
        else if (m_Content.Count <= 0)
        {
            this.gameObject.SetActiveRecursively(false);
            if (onFinished != null)
            {
                onFinished.Invoke();
                onFinished = null;
            }
        }
        else
        {
            SSRes.Talks currentTalk = m_Content[0];
            ssLogger.Log(m_CurrentDialog2.name);

            // When the speaker stays on the same side, that panel is redrawn in place with no
            // slide.
            if ((currentTalk.bDirection == 0 && m_CurrentDialog2 == m_Left) || (currentTalk.bDirection == 1 && m_CurrentDialog2 == m_Right))
            {
                DelayShowDialog(null);
            }
            else
            {
                // When the speaker changes side, the older panel is hidden and the current one
                // slides up to y 80 over 0.2 s; the next line is drawn when the tween ends.
                // Example: a left line then a right line leaves left at 80 and right at -80.
                if (m_CurrentDialog1 != null)
                {
                    m_CurrentDialog1.SetActiveRecursively(false);
                }
                m_CurrentDialog2.SetActiveRecursively(true);
                TweenPosition tp = TweenPosition.Begin(m_CurrentDialog2, 0.2f, new Vector3(0, 80, 0));
                tp.onFinished = DelayShowDialog;
            }
        }
    }

    void DelayShowDialog(UITweener sender)
    {
        Visable(true);
        // m_CurrentDialog2 is now the panel Visable just drew, placed below the one that slid up.
        m_CurrentDialog2.transform.localPosition = new Vector3(0, -80, 0);
        m_Content.RemoveAt(0);
    }
}
