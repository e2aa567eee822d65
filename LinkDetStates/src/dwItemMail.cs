/*
 * Fills one mail row from a MailInfo: time, sender, portrait, the first attachment and the message
 * text. Drift-world mails get the full treatment. For other types, only system mails, with a
 * sender UID of 0, get a sender label and a hidden portrait. An attachment without an item value
 * is shown as a sprite with a count through m_Thing, while an item attachment is handed to the
 * dwItem on m_Award. m_GiftVersionError is raised when the sprite name cannot be resolved.
 */
using System;

using UnityEngine;

public class dwItemMail : MonoBehaviour
{
    public UILabel              m_time = null;
    public UITexture            Portrait = null;
    public GameObject           m_Award = null;
    public bool                 m_GiftVersionError = false;    //  针对数据版本和当前资源不匹配的情况进行重新设置.
    private Texture             defaultPortrait = null;
    
    public Protocol.MailInfo    m_MailInfo;
    public Protocol.DataVersion mailVersion;
    public Protocol.ENMMAILTYPE mailType;
    
    public UILabel mailSender;
    public UILabel sysMsgContent;
    public GameObject speedupPortrait;
    
    //  显示物品需求其类型与数量
    public UISprite m_Thing = null;
    public GameObject m_VirtureAward = null;
    public UILabel m_VireTureNum = null;

    private void Awake()
    {
        if (Portrait != null)
        {
            // Caches the inspector texture so Init can restore it for mails from players.
            defaultPortrait = Portrait.mainTexture;
        }
    }
    public virtual void Init(Protocol.MailInfo mail)
    {
    	m_MailInfo = mail;
        Protocol.MailContent mailConten = mail.stContent;
    	
    	int code = 0;
    	ssUtil.GetTimeDesc(mail.stHead.stVersion.dwMajor, out code);
    	// The GameObject is renamed to the numeric code that GetTimeDesc returns through its out
    	// parameter.
    	base.name = code.ToString();
    	
    	// Cleared on every Init; only the unresolved-sprite path below sets it again.
    	m_GiftVersionError = false;
    	
    	mailType = (Protocol.ENMMAILTYPE)mail.stContent.bType;
    	
    	mailVersion = mail.stHead.stVersion;
    	
    	if(m_time)
    	{
    		m_time.text = ssUtil.GetTimeDesc(mail.stHead.stVersion.dwMajor, out code);
    	}
    	
    	if (mail.stContent.bType == (byte)Protocol.ENMMAILTYPE.ENMMAILTYPE_DRIFTWORLD)
		{
	    	if(mail.stHead.dwSrcUID == 0)
	    	{
	    		Portrait.enabled =  false;
	    		mailSender.text = Localization.instance.Get("SpeedUpTeam");
	    	}
	    	else
	    	{
	    		// The default portrait is put back before GetPortraitByID is asked for the
	    		// sender's picture.
	    		Portrait.mainTexture = defaultPortrait;
	    	    // The name comes from the friend list; an unknown uid shows the uid instead.
	    	    if (ssFriendData.m_FriendList.ContainsKey(mail.stHead.dwSrcUID))
	    	        mailSender.text = ssUtil.ShortName(ref ssFriendData.m_FriendList[mail.stHead.dwSrcUID].szName, 6);
	    	    else
	    	        mailSender.text = "uid:" + mail.stHead.dwSrcUID.ToString();
	    	    ssNetTextureMgr.Instance.GetPortraitByID(mail.stHead.dwSrcUID, ref Portrait);
	    		speedupPortrait.SetActiveRecursively(false);
	    	}

	    	if (mail.stContent.bAttachAwardNum > 0)
	    	{
				// Only the first attachment is shown; a null item value marks a non-item award
				// drawn as a sprite.
				if (mail.stContent.astAttachAward[0].stContent.stItemValue == null)
				{
                        // 物资
						if(m_Award)
						{
	    					m_Award.SetActiveRecursively(false);
						}
                        Protocol.ENMAWARDCONTENTTYPE type;
                        SSRes.THINGTYPE extraType;
                        Int32 count;
                        string name = ssUtil.GetAwardTypeAndCount(mail.stContent.astAttachAward[0], out count, out type, out extraType);
                        
                        // A single award hides the count, while two or more show it as X plus the
                        // count, e.g. X3.
                        if (count > 1)
                        {
                        	if(m_VireTureNum)
                        	{
                        		m_VireTureNum.text = "X" + count.ToString();
                        	}
                        }
                        else 
                        {
                            if (m_VireTureNum)
                            {
                                m_VireTureNum.gameObject.SetActiveRecursively(false);
                            }
                        }
						
						if(name != null)
						{
							// Four award types use fixed sprite names; any other type keeps the
							// name returned by GetAwardTypeAndCount.
							switch(type)
							{
								case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_CALLTEAM: name = "10000001";break;
								case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_SILVER:   name = "10000000";break;
								case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_PHY:      name = "10000004";break;
								case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_TUNINGGARAGE: name = "10000003";break;
							}

							m_Thing.spriteName = name;
							m_Thing.MakePixelPerfect();
                            // After MakePixelPerfect the icon is shrunk to 60 percent: an 80 x 80
                            // sprite ends at 48 x 48.
                            m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1.0f), m_Thing.transform.localScale);
						}
						else
						{
							m_Thing.spriteName = "DefaultThingIcon";
							m_Thing.MakePixelPerfect();
                            m_Thing.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1.0f), m_Thing.transform.localScale);
							// A null name falls back to the default icon and raises the error
							// flag.
							m_GiftVersionError = true;
						}
				}
				else
				{
                        if(m_VirtureAward)
						{
                            m_VirtureAward.SetActiveRecursively(false);
						}
                        Protocol.ENMAWARDCONTENTTYPE type;
                        SSRes.THINGTYPE extraType;
                        Int32 count;
                        string name;
						
						uint id = (uint)(mail.stContent.astAttachAward[0].stContent.stItemValue.dwItemID);

                        name = ssUtil.GetAwardTypeAndCount(mail.stContent.astAttachAward[0], out count, out type, out extraType);
                        
						// The level is cut to a byte, and the second extra parameter is passed as
						// the current count.
						byte lvl = (byte)(mail.stContent.astAttachAward[0].stContent.stItemValue.iExtraPara1);
                        int currentCount = mail.stContent.astAttachAward[0].stContent.stItemValue.iExtraPara2;
						
						dwItem itemInstManager = m_Award.GetComponent<dwItem>();
						itemInstManager.InitItem(
								mail.stContent.astAttachAward[0].stContent.stItemValue.dwItemID,
                                extraType,
                                count,
                                currentCount,
                                false,
								lvl,
								false,
                                true, false, false);
				}
            }
            else
			{
				if(m_Award)
				{
					m_Award.SetActiveRecursively(false);
				}
				if(m_VirtureAward)
				{
					m_VirtureAward.SetActiveRecursively(false);
				}
			}

            //  赋值内容
            if (sysMsgContent != null && mailConten.stData.stDriftWorldMailInfo != null)
            {
                //   UTF8 编码
                sysMsgContent.text = StringUtility.UTF8BytesToString(ref mailConten.stData.stDriftWorldMailInfo.szContent);
            }
        }
        else
        {
        	if(mail.stHead.dwSrcUID == 0)
        	{
	    		mailSender.text = Localization.instance.Get("SpeedUpTeam");
	    		Portrait.enabled =  false;
        	}
        }
    }
}
