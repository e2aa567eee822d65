/*
 * Edits the player's guild settings: icon, notice, join verification type, minimum level and
 * minimum score. OnEnable loads values from ssMotorcadeData.m_MyGuildInfo into the labels and
 * working fields, and the arrow handlers cycle those fields. OnSubmit validates the input and
 * sends a request built from the fields, and ConfrimSetting writes the same fields back into the
 * cached guild info. m_IsSubmit stops the same settings from being sent twice, and every edit
 * clears it.
 */
using UnityEngine;
using Protocol;

public class MenuMotorcadeSetting : MonoBehaviour
{
    public UISprite m_GuildIcon;

    public UILabel m_Notice;

    public UILabel m_VerifyType;

    public UILabel m_VerifyLevel;

    public UILabel m_VerifyScore;

    public UISprite m_SubmitBG;

    public const int GUILD_ICON_ID_MAX = 2;

    private int m_CurrentGuildIconID = 1;

    private bool m_IsSubmit = false;
    private string oldNotice = System.String.Empty;
    private int joinFlag;
    private int joinLevel;
    private int joinScore;

    private void OnEnable()
    {
        if (ssMotorcadeData.m_MyGuildInfo != null)
        {
            m_IsSubmit = false;
            m_GuildIcon.spriteName = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bGuildIconID.ToString();
            m_Notice.text = StringUtility.UTF8BytesToString(ref ssMotorcadeData.m_MyGuildInfo.szNotice);
            oldNotice = m_Notice.text;
            m_VerifyLevel.text = string.Format(Localization.instance.Get("JoinGuildLevel"), ssMotorcadeData.m_MyGuildInfo.bJoinLevel.ToString());
            // The score is kept in units of 10000 here and multiplied back on sending; for
            // example, a dwJoinScore of 1250000 shows and edits as 125.
            m_VerifyScore.text = (ssMotorcadeData.m_MyGuildInfo.dwJoinScore / 10000).ToString();
            m_VerifyType.text = Localization.instance.Get("JoinVerify" + ssMotorcadeData.m_MyGuildInfo.bJoinFalg.ToString());
            joinFlag = ssMotorcadeData.m_MyGuildInfo.bJoinFalg;
            joinLevel = ssMotorcadeData.m_MyGuildInfo.bJoinLevel;
            joinScore = (int)ssMotorcadeData.m_MyGuildInfo.dwJoinScore / 10000;
        }
    }
    
    // set
    void OnVerifyLevel1()
    {
        m_IsSubmit = false;
        // The level wraps within 0..60: stepping down from 0 gives 60, and OnVerifyLevel2 steps
        // from 60 up to 0.
        joinLevel--;
        if (joinLevel < 0)
        {
            joinLevel = 60;
        }
		m_VerifyLevel.text = string.Format(Localization.instance.Get("JoinGuildLevel"), joinLevel.ToString());
    }

    void OnVerifyLevel2()
    {
        m_IsSubmit = false;
        joinLevel++;
        if (joinLevel > 60)
        {
            joinLevel = 0;
        }
		m_VerifyLevel.text = string.Format(Localization.instance.Get("JoinGuildLevel"), joinLevel.ToString());
    }

    void OnVerifyType1()
    {
        m_IsSubmit = false;
        // The flag cycles through 0, 1 and 2 in both directions, and its number selects the
        // localization key JoinVerify plus that number.
        joinFlag--;
        if (joinFlag < 0)
        {
            joinFlag = 2;
        }
        m_VerifyType.text = Localization.instance.Get("JoinVerify" + joinFlag.ToString());
    }

    void OnVerifyType2()
    {
        m_IsSubmit = false;
        joinFlag++;
        if (joinFlag > 2)
        {
            joinFlag = 0;
        }
        m_VerifyType.text = Localization.instance.Get("JoinVerify" + joinFlag.ToString());
    }

    void OnChangeIcon()
    {
        m_IsSubmit = false;
        MenuMotorcadeIcon menu = MenuComponent<MenuMotorcadeIcon>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Motorcade/MenuMotorcadeIcon");
        if (menu != null)
        {
            menu.OnShowIconPanel(new MenuMotorcadeIcon.OnNotifyRefleshIcon(ShowIcon));
        }
    }

    /// <summary>
    /// Callback for the icon menu. IndexIcon is not read; when IsNeedUpdate is true, the sprite is
    /// reloaded from the cached guild info.
    /// </summary>
    public void ShowIcon(uint IndexIcon, bool IsNeedUpdate)
    {
        m_IsSubmit = false;
        if (IsNeedUpdate)
        {
            m_GuildIcon.spriteName = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bGuildIconID.ToString();
        }
    }
    // submit
    void OnSubmit()
    {
        // oldNotice is set only in OnEnable. Once the notice differs from it, every call clears
        // m_IsSubmit and sends again.
        if (oldNotice != m_Notice.text)
        {
            m_IsSubmit = false;
        }
        if (m_IsSubmit)
        {
            return;
        }

        // Only the first five characters are parsed, so "1234567" becomes 12345. If parsing fails,
        // a popup is shown and nothing is sent.
        string scoreString = m_VerifyScore.text;
        if (scoreString.Length > 5)
        {
            scoreString = scoreString.Substring(0, 5);
        }
        if (!int.TryParse(scoreString, out joinScore))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, Localization.instance.Get("ScoreMastInputNumber"));
            return;
        }
        if (m_Notice.text.Length > 40)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, string.Format(Localization.instance.Get("MaxInputStringNumber"), 40));
            return;
        }
        if (joinScore > 99999)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, string.Format(Localization.instance.Get("MaxInputScore"), 99999));
            return;
        }

        // The icon ID is read back from the sprite name, which OnEnable and ShowIcon set to the ID
        // as text. The score goes out multiplied by 10000, so 125 becomes 1250000.
        ssMotorcadeData.ReqSetGuildInfo(byte.Parse(m_GuildIcon.spriteName), (byte)joinFlag, (byte)joinLevel, (uint)joinScore * 10000, m_Notice.text);
        m_IsSubmit = true;
    }

    /// <summary>
    /// Copies the working values into the cached guild info, using the same ×10000 score scaling
    /// and storing the notice as UTF-8 bytes. It does not validate them again.
    /// </summary>
    public void ConfrimSetting()
    {
        ssMotorcadeData.m_MyGuildInfo.bJoinFalg = (byte)joinFlag;
        ssMotorcadeData.m_MyGuildInfo.bJoinLevel = (byte)joinLevel;
        ssMotorcadeData.m_MyGuildInfo.dwJoinScore = (uint)joinScore * 10000;
        StringUtility.StringToUTF8Bytes(m_Notice.text, ref ssMotorcadeData.m_MyGuildInfo.szNotice);
    }
}
