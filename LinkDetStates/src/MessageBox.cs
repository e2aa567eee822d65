/*
 * Shows one shared message box, loaded from a resource on first use and reused on each later call
 * to Create. Create stores the caller's object and handler name, sets the text, and copies its
 * anchor from the caller. OK and close both report back by sending a message to that handler, true
 * or false, and then hide the box.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour
{
    public UILabel m_msgContent;
    public enum MessageBoxType
    {
        Model = 0,
        Modeless
    };

    private GameObject m_parent;
    private string m_eventHandler;

    /// <summary>
    /// The single box instance; it is created once and then only hidden, never destroyed here.
    /// </summary>
    private static GameObject m_instance = null;
    
    public static void Create(string text, GameObject parent, string eventHandler, MessageBoxType type)
    {
        if (m_instance == null)
        {
            GameObject obj = Resources.Load("UI/Normal/MessageBox") as GameObject;
            if (obj != null)
            {
                m_instance = Instantiate(obj) as GameObject;
            }
            else
            {
                ssLogger.Log("MessageBox::Create -- Load resource failed!");
                return;
            }
        }

        // 防止对话框后的按钮响应
        BoxCollider collider = m_instance.GetComponent<BoxCollider>();
        if (collider)
        {
            if (type == MessageBoxType.Model)
                collider.enabled = true;
            else if (type == MessageBoxType.Modeless)
                collider.enabled = false;
        }

        MessageBox msgbox = m_instance.GetComponent<MessageBox>();
        msgbox.m_parent = parent;
        msgbox.m_eventHandler = eventHandler;
        msgbox.m_msgContent.text = text;

        UIAnchor anchor = m_instance.GetComponent<UIAnchor>();
        // parent must carry a UIAnchor; the box uses its camera and sits half a depth unit in
        // front of it.
        UIAnchor anchor2 = parent.GetComponent<UIAnchor>();
        anchor.uiCamera = anchor2.uiCamera;
        anchor.depthOffset = anchor2.depthOffset - 0.5f;

        m_instance.SetActiveRecursively(true);
    }

    /// <summary>
    /// The handler receives true; when the handler name is empty, no message is sent but the box
    /// still hides.
    /// </summary>
    void OnOK()
    {
        if (m_eventHandler != null && !string.IsNullOrEmpty(m_eventHandler))
        {
            m_parent.SendMessage(m_eventHandler, true);
        }
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Same as OnOK but sends false.
    /// </summary>
    void OnClose()
    {
        if (m_eventHandler != null && !string.IsNullOrEmpty(m_eventHandler))
        {
            m_parent.SendMessage(m_eventHandler, false);
        }
        gameObject.SetActiveRecursively(false);
    }
}
