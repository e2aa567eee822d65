/*
 * Shows the guild chat panel and sends chat messages. Refresh rebuilds the grid as a single item
 * whose one label holds every message in ssMotorcadeData.m_ChatMsg, each as a coloured sender
 * name, a local [HH:mm] time and the text. OnSend drops empty or placeholder input and sends only
 * once the configured cooldown has passed since the last accepted send. SetItemInfo fills a
 * separate per-message item layout with Name and Content labels. m_IsOpen is a static flag that
 * the code shown never changes from false.
 */
using UnityEngine;
using Protocol;
using System;

public class MenuMotorcadeChat : MonoBehaviour
{
    public static bool m_IsOpen = false;

    public UILabel m_Input;
    public UIGrid m_Grid;
    /// <summary>
    /// Time.realtimeSinceStartup of the last accepted send. It starts at 0, so the first send goes
    /// through once the game has run longer than the cooldown.
    /// </summary>
    float m_SendTimer;

    void Awake()
    {
    }

    void OnSend()
    {
        // The localized placeholder text counts as empty, so it is never sent.
        if (this.m_Input.text == string.Empty || this.m_Input.text == Localization.instance.Get("ChatInputEmpty"))
        {
            return;
        }

        //如果低于CD时间，则等待CD到时再发
        if ((Time.realtimeSinceStartup - this.m_SendTimer) > ssMotorcadeData.m_GuildCfg.dwChatCoolDonwTime)
        {
            // A press inside the cooldown does nothing and keeps the typed text; nothing is
            // queued. Example: with a cooldown of 5 and a last send at 100, a press at 103 is
            // ignored and a press at 105.5 sends.
            ssMotorcadeData.ReqSendChatMsg(m_Input.text);
            this.m_Input.text = string.Empty;
            this.m_SendTimer = Time.realtimeSinceStartup;            
        }
    }

    public void Refresh()
    {
        // DestroyImmediate is needed so that childCount falls on each pass; Destroy runs only at
        // the end of the frame and would leave this loop spinning forever.
        while (this.m_Grid.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(this.m_Grid.transform.GetChild(0).gameObject);
        }

		GameObject item = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Motorcade/ItemChatMsg")) as GameObject;
		item.transform.parent = this.m_Grid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

		// The name sits inside NGUI colour tags [ffff2e]…[-]. It stays empty when the sender UID
		// has no entry in m_UserNamePortrait.
		string chatMsg = string.Empty;
        for (int i = 0; i < ssMotorcadeData.m_ChatMsg.Count; i++)
        {
            Protocol.GuildChatMsg info = ssMotorcadeData.m_ChatMsg[i];
            string name = string.Empty;
            if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(info.dwSendUID))
            {
                Protocol.UserNamePortrait data = ssMotorcadeData.m_UserNamePortrait[info.dwSendUID];
                name = StringUtility.UTF8BytesToString(ref data.szName);
            }
			chatMsg = chatMsg + "[ffff2e]" + name + "[-] " + ssUtil.ConvertServerTime2LocalDataTime(info.dwCreateTime).ToString(" [HH:mm] ") + "\n  " + StringUtility.UTF8BytesToString(ref info.szChatMsg) + "\n";
		}

        UILabel label = item.transform.Find("FG/Content").GetComponent<UILabel>();
		label.text = chatMsg + "\n\n\n\n\n\n\n";

        this.m_Grid.Reposition();
    }

	/// <summary>
	/// Fills one message item found by child path. The Name label keeps its old text when the
	/// sender UID is not in the portrait map.
	/// </summary>
	void SetItemInfo(GameObject obj, Protocol.GuildChatMsg info)
	{
        UILabel label = obj.transform.Find("FG/Name").GetComponent<UILabel>();
        UILabel content = obj.transform.Find("FG/Content").GetComponent<UILabel>();

		if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(info.dwSendUID))
		{
			Protocol.UserNamePortrait data = ssMotorcadeData.m_UserNamePortrait[info.dwSendUID];
            label.text = StringUtility.UTF8BytesToString(ref data.szName);
		}
        content.text =  StringUtility.UTF8BytesToString(ref info.szChatMsg);
	}
}
