/*
 * Renders one mail row from a MailInfo: the sender and portrait, the body text, the relative time,
 * and an icon for the first attachment with a count or expiry badge. Init does all the work, in
 * order. Guild and friend notices (type 8) set only the body text and return early. Other mails
 * set the sender and portrait, then the body text, then the attachment icon. A player portrait is
 * fetched asynchronously and applied in OnTextureArrive when it arrives. Init also leaves
 * m_GiftVersionError, m_bEnergy and EnergyNum for other code to read.
 */
using UnityEngine;
using Protocol;

public class ItemMail : MonoBehaviour
{
    public UIAtlas m_AtlasCar;
    public UIAtlas m_AtlasRacer;
    public UIAtlas m_AtlasThing;
    public UIAtlas m_AtlasGem;
    public UIAtlas m_AtlasPVPSkill;
    public UIAtlas m_AtlasFireSeed;
    public UIAtlas m_AtlasWeapon;
	public GameObject m_AwardRoot;
	public GameObject m_TimeRoot;
	public UISprite m_Thing;
	public AdaptiveBackground m_PointBG;
	public UILabel m_ExprieTime;
    public UILabel m_Num;
    public UILabel mailSender;
    public UILabel sysMsgContent;
    public UILabel time;
    public UITexture Portrait;
    private Texture defaultPortrait;
    public DataVersion mailVersion;
    public ENMMAILTYPE mailType;
    public GameObject speedupPortrait;
    public UISlicedSprite m_RedPointBG;
    public GameObject m_goSkillMask;
    /// <summary>
    /// Reset to false at the start of each Init and set true only when no sprite name is found for
    /// the first attachment, which then shows the fallback icon.
    /// </summary>
    public bool m_GiftVersionError = false;

    /// <summary>
    /// Set only for energy mails whose first attachment has the item ID checked in Init; it holds
    /// that attachment's count.
    /// </summary>
    public int EnergyNum { get; set; }

    [HideInInspector]
    public bool m_bEnergy = false;
    /// <summary>
    /// Caches the prefab's portrait texture so Init can restore it before starting a new
    /// asynchronous fetch.
    /// </summary>
    void Awake()
    {
        if (Portrait != null)
        {
            defaultPortrait = Portrait.mainTexture;
        }
        m_bEnergy = false;
    }

    /// <summary>
    /// Callback passed to GetPortraitByUrl. The portrait is replaced only on success with a
    /// non-null texture; on failure the texture set earlier in Init stays.
    /// </summary>
    void OnTextureArrive(bool bSuccess, Texture2D texture, string url, uint id)
    {
        if (bSuccess && texture != null)
        {
            if (Portrait != null)
                Portrait.mainTexture = texture;
            Debug.Log("Got texture at: " + url);
        }
        else
        {
            Debug.Log("Failed to get texture at: " + url);
        }
    }

	public MailInfo m_MailInfo = null;
    public virtual void Init(MailInfo mail)
	{
		m_MailInfo = mail;
        MailContent content = mail.stContent;
        int miliSecondsBefore = 0;
        // Only the out value is used here; it names the GameObject after the elapsed time of the
        // mail's major version stamp.
        ssUtil.GetTimeDesc(mail.stHead.stVersion.dwMajor, out miliSecondsBefore);
        name = miliSecondsBefore.ToString();
		
        //这个字段仅当系统礼品邮件时生效
        m_GiftVersionError = false;
        mailType = (ENMMAILTYPE)mail.stContent.bType;
        mailVersion = mail.stHead.stVersion;

        // 工会好友邀请
        if (mail.stContent.bType == 8)
        {
            if (content.stData.stAddInGameFriendInfo.bType == 1)    //请求好友邀请
            {
                uint uid = content.stData.stAddInGameFriendInfo.stInfo.stReqAddFriendInfo.stReqSrcUID.dwUID;
                if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(uid))
                {
                    UserNamePortrait p = ssMotorcadeData.m_UserNamePortrait[uid];
                    string name = StringUtility.UTF8BytesToString(ref p.szName);
                    sysMsgContent.text = string.Format(Localization.instance.Get("GuildFriendRequest"), name);
                }
            }
            else if (content.stData.stAddInGameFriendInfo.bType == 7)       //申请添加好友回复
            {
                uint uid = content.stData.stAddInGameFriendInfo.stInfo.stResAddFriendDisplayInfo.stResDstUID.dwUID;
                // The fallback shows the raw uid, for example "uid:12345", when the name cache has
                // no entry.
                string name = "uid:" + uid.ToString();
                if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(uid))
                {
                    UserNamePortrait p = ssMotorcadeData.m_UserNamePortrait[uid];
                    name = StringUtility.UTF8BytesToString(ref p.szName);
                }
                
                if (content.stData.stAddInGameFriendInfo.stInfo.stResAddFriendDisplayInfo.bIsAgree == 1)
                {
                    sysMsgContent.text = string.Format(Localization.instance.Get("GuildFriendRequestAgree"), name);
                }
                else
                {
                    sysMsgContent.text = string.Format(Localization.instance.Get("GuildFriendRequestReject"), name);
                }
            }
            else if (content.stData.stAddInGameFriendInfo.bType == 3)       //工会邀请
            {
                InviteJoinGuild p = content.stData.stAddInGameFriendInfo.stInfo.stInviteJoinGuild;
                sysMsgContent.text = string.Format(Localization.instance.Get("GuildInviteJoin"),
                                                        StringUtility.UTF8BytesToString(ref p.szGuildName));
            }
            else if (content.stData.stAddInGameFriendInfo.bType == 6)       //踢出工会
            {
                InviteJoinGuild p = content.stData.stAddInGameFriendInfo.stInfo.stInviteJoinGuild;
                sysMsgContent.text = string.Format(Localization.instance.Get("GuildBanInfo"));
            }
            return;
        }

        // A source uid of 0 or a team mail counts as system mail. It gets the localized team name
        // and no portrait.
        if (mail.stHead.dwSrcUID == 0 || mail.stContent.bType == (byte)ENMMAILTYPE.ENMMAILTYPE_TEAM)  // 系统
        {
            mailSender.text = Localization.instance.Get("SpeedUpTeam");
            Portrait.enabled = false;
        }
        else if (mail.stContent.bType == (byte)ENMMAILTYPE.ENMMAILTYPE_CDKEY )  // 邀请码紧急邮件
        {
            Portrait.enabled = false;
        }
        else                                        // 玩家
        {
            // Restores the default texture first, so the default shows until OnTextureArrive
            // replaces it, and stays if the URL is empty or the fetch fails.
            Portrait.mainTexture = defaultPortrait;
            // The sender name is resolved in this order: the local player's own nickname, then the
            // friend list entry, then the raw uid.
            if (mail.stHead.dwSrcUID == ssPlayerInfo.ID)
            {
                mailSender.text = ssPlayerInfo.NickName;
            }
            else if (ssFriendData.m_FriendList.ContainsKey(mail.stHead.dwSrcUID))
            {
                // The name comes from the friend list; an unknown uid shows the uid instead.
                mailSender.text = StringUtility.UTF8BytesToString(ref ssFriendData.m_FriendList[mail.stHead.dwSrcUID].szName);
            }
            else
            {
                mailSender.text = "uid:" + mail.stHead.dwSrcUID.ToString();
            }
            string url = ssFriendData.GetFriendPortraitUrl(mail.stHead.dwSrcUID);

            if (!string.IsNullOrEmpty(url))
            {
                ssNetTextureMgr.Instance.GetPortraitByUrl(url, this.OnTextureArrive);
            }
            speedupPortrait.SetActiveRecursively(false);
        }
		
        time.text = ssUtil.GetTimeDesc(mail.stHead.stVersion.dwMajor, out miliSecondsBefore);

        // A non-null system message payload always wins. The energy, maintenance and CDKey texts
        // below apply only when that payload is null.
        if (sysMsgContent != null && content.stData.stSTSystemMsgInfo != null)
        {
            sysMsgContent.text = StringUtility.UTF8BytesToString(ref content.stData.stSTSystemMsgInfo.szContent);
        }
        else if(mailType == ENMMAILTYPE.ENMMAILTYPE_ENERGY)
        {
            sysMsgContent.text = Localization.instance.Get("MsgContent_Energy");
        }
        else if (mailType == ENMMAILTYPE.ENMMAILTYPE_MAINTENANCE)
        {
            sysMsgContent.text = Localization.instance.Get("ItemNotice_content");
        }
        else if (mailType == ENMMAILTYPE.ENMMAILTYPE_CDKEY)
        {
            CDKeyMailInfo info = mail.stContent.stData.stCDKeyMailInfo;
            switch ((ENMCDKEYMAILMSGID)info.wPromptID)
            {
                case ENMCDKEYMAILMSGID.ENMCDKEYMAILMSG_GROUP:
                    sysMsgContent.text = Localization.instance.Get("CodeRedeemMailGroup");
                    break;
                case ENMCDKEYMAILMSGID.ENMCDKEYMAILMSG_ONCE:
                    sysMsgContent.text = Localization.instance.Get("CodeRedeemMailOnce");
                    break;
                case ENMCDKEYMAILMSGID.ENMCDKEYMAILMSG_INVITATION_PEER:
                    // Any exception from decoding the name or from string.Format falls back to the
                    // unformatted localized string.
                    try
                    {
                    
                        sysMsgContent.text = string.Format(
                            Localization.instance.Get("CodeRedeemMailInvitationPeer"),
                            StringUtility.UTF8BytesToString(ref info.szName));                        
                    }
                    catch
                    {
                        sysMsgContent.text = Localization.instance.Get("CodeRedeemMailInvitationPeer");
                    }
                    break;
                case ENMCDKEYMAILMSGID.ENMCDKEYMAILMSG_INVITATION_SELF:
                    sysMsgContent.text = Localization.instance.Get("CodeRedeemMailInvitationSelf");
                    break;
                default:
                    //不会出现这种情况
                    sysMsgContent.text = Localization.instance.Get("CodeRedeemSuccess");
                    break;
            }
        }

		
		// Only the first attachment (index 0) is displayed. With zero attachments the award and
		// time roots are hidden, and the rest of the method is skipped.
		if (content.bAttachAwardNum <= 0)
		{
			m_AwardRoot.SetActiveRecursively(false);
			m_TimeRoot.SetActiveRecursively(false);
		}
		else
		{
            ENMAWARDCONTENTTYPE awardType;
            SSRes.THINGTYPE thingType;
            int count;
            // Returns the sprite name and, through out parameters, the count, award type and thing
            // type. A null sprite name takes the fallback branch below.
            string spriteName = ssUtil.GetAwardTypeAndCount(mail.stContent.astAttachAward[0], out count, out awardType, out thingType);
            
            if (spriteName != null)
            {
                switch (awardType)
                {
                    case ENMAWARDCONTENTTYPE.AWARDCONTENT_ITEM:
                        switch (thingType)
                        {
                            case SSRes.THINGTYPE.THING_PVP_SKILL:
                                // Skill fragments use the PVP skill atlas; other skills use the
                                // generic thing atlas.
                                if (irPVPSkillData.IsSkillFrag(mail.stContent.astAttachAward[0].stContent.stItemValue.dwItemID))
                                {
                                    m_Thing.atlas = m_AtlasPVPSkill;
                                }
                                else
                                {
                                    m_Thing.atlas = m_AtlasThing;
                                }
                                
                                m_Thing.spriteName = spriteName;
                                // MakePixelPerfect sizes the sprite to its native pixels first, so
                                // each Vector3.Scale below multiplies that size. For example, a
                                // 100×100 sprite becomes 60×60 at 0.6.
                                m_Thing.MakePixelPerfect();
                                if (mail.stContent.astAttachAward[0].stContent.stItemValue.dwItemID == 10000014)
                                {
                                    // For this item ID the pixel-perfect size is kept, because
                                    // multiplying by 1 changes nothing. Other skills shrink to
                                    // 60%.
                                    m_Thing.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1f), m_Thing.transform.localScale);
                                }
                                else
                                {
                                    m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Thing.transform.localScale);
                                }
                                break;

                            case SSRes.THINGTYPE.THING_FRAG:
                                m_Thing.atlas = m_AtlasThing;
                                m_Thing.spriteName = spriteName;
                                m_Thing.MakePixelPerfect();
                                m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Thing.transform.localScale);
                                break;

                            case SSRes.THINGTYPE.THING_DRIVER:
                                m_Thing.atlas = m_AtlasRacer;
                                m_Thing.spriteName = spriteName;
                                m_Thing.MakePixelPerfect();
                                m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1f), m_Thing.transform.localScale);
                                break;

                            case SSRes.THINGTYPE.THING_CAR:
                                m_Thing.atlas = m_AtlasCar;
                                m_Thing.spriteName = spriteName;
                                m_Thing.MakePixelPerfect();
                                break;

                            case SSRes.THINGTYPE.THING_WEAPON:
                                m_Thing.atlas = m_AtlasWeapon;
                                m_Thing.spriteName = spriteName;
                                m_Thing.MakePixelPerfect();
                                // Unlike the other branches, this one sets an absolute scale, so
                                // weapon icons are always 70×60 whatever the sprite's native size.
                                m_Thing.transform.localScale = new Vector3(70f, 60f, 1f);
                                break;

                            case SSRes.THINGTYPE.THING_ARMOUR_GEM:
                            case SSRes.THINGTYPE.THING_ATTACK_GEM:
                            case SSRes.THINGTYPE.THING_SPEED_GEM:
                            case SSRes.THINGTYPE.THING_WARN_GEM:
                                m_Thing.atlas = m_AtlasGem;
                                m_Thing.spriteName = spriteName;
                                m_Thing.MakePixelPerfect();
                                break;
                            case SSRes.THINGTYPE.THING_FIRE_SEED_LIGHTNING:
                            case SSRes.THINGTYPE.THING_FIRE_SEED_SUMMER:
                                m_Thing.atlas = m_AtlasFireSeed;
                                m_Thing.spriteName = spriteName;
                                m_Thing.MakePixelPerfect();
                                m_Thing.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1f), m_Thing.transform.localScale);
                                break;
                            default:
                                m_Thing.atlas = m_AtlasThing;
                                m_Thing.spriteName = spriteName;
                                m_Thing.MakePixelPerfect();
                                m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Thing.transform.localScale);
                                break;
                        }
                        break;
                    default:
                        m_Thing.atlas = m_AtlasThing;
                        m_Thing.spriteName = spriteName;
                        m_Thing.MakePixelPerfect();
                        m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Thing.transform.localScale);
                        break;
                }
            }
            else
            {
                // No sprite name was found, so the placeholder icon is shown and
                // m_GiftVersionError is raised for other code to read.
                m_Thing.atlas = m_AtlasThing;
                m_Thing.spriteName = "DefaultThingIcon";   //特殊的默认图
                m_Thing.MakePixelPerfect();
                m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Thing.transform.localScale);
                m_GiftVersionError = true;
            }

            // The skill mask appears only over PVP skill fragments, matching the atlas choice made
            // above.
            if (thingType == SSRes.THINGTYPE.THING_PVP_SKILL && irPVPSkillData.IsSkillFrag(mail.stContent.astAttachAward[0].stContent.stItemValue.dwItemID))
            {
                m_goSkillMask.SetActiveRecursively(true);
            }
            else
            {
                m_goSkillMask.SetActiveRecursively(false);
            }

            // m_bEnergy is only ever set to true here; Awake is the only place that clears it.
            if (mail.stContent.bType == (byte)ENMMAILTYPE.ENMMAILTYPE_ENERGY && 
                mail.stContent.astAttachAward[0].stContent.stItemValue != null &&
                mail.stContent.astAttachAward[0].stContent.stItemValue.dwItemID == 10000010)   //是能量
            {
                m_bEnergy = true;
                this.EnergyNum = count;
            }
            //经典模式，车辆不过期
            if (mail.stContent.bType == (byte)ENMMAILTYPE.ENMMAILTYPE_GIFT &&
                mail.stContent.astAttachAward[0].stContent.stItemValue != null &&
                mail.stContent.astAttachAward[0].stContent.stItemValue.bItemType == (byte)GIFT_ITEM_TYPE.GIFT_ITEM_CAR)
            {
                // The max-refit text takes precedence over the permanent case. An iItemValue of -1
                // means "forever"; any other value is cast to uint and formatted as an expiry.
                if (ssVehicleInfo.IsVehicleMaxRefit(mail.stContent.astAttachAward[0].stContent.stItemValue))
                {
                    m_ExprieTime.text = Localization.instance.Get("maxRefit");
                }
                else if (mail.stContent.astAttachAward[0].stContent.stItemValue.iItemValue == -1)
                {
                    m_ExprieTime.text = Localization.instance.Get("forever");
                }
                else
                {
                    m_ExprieTime.text = ssUtil.GetExpireString(
                        (uint)mail.stContent.astAttachAward[0].stContent.stItemValue.iItemValue);
                }
                // The adaptive background is pointed at whichever label carries the badge text.
                m_PointBG.label = m_ExprieTime;
            }
            else if(count > 0)
            {
                m_Num.text = count.ToString();
                m_PointBG.label = m_Num;
            }
            else
            {
                m_PointBG.gameObject.active = false;
            }
		}
		
	}
}
