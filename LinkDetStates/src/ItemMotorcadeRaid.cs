/*
 * Sets up one milestone entry on a guild raid mileage track and opens the matching reward menu
 * when its gift is clicked. Init checks the guild's total mileage to decide whether the milestone
 * is reached. It checks bit (index − 1) of the player's award record to decide whether the reward
 * was already taken. From these it picks the sprites, colors and the received marker. Init stores
 * the index as the GameObject name, and OnShowGift parses it back from the clicked object's
 * grandparent, so Init must run before any click.
 */
using UnityEngine;
using Protocol;


public class ItemMotorcadeRaid : MonoBehaviour 
{
    public UISprite m_Star;
    public UILabel m_Dis;
    public UISprite m_MileStone;
    public UISprite m_Gift;
    public GameObject m_GiftTemp;
    public GameObject m_Received;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Index 0 is the start marker, and index n &gt; 0 uses guildcfg as milestone n. A milestone
    /// counts as reached when dwTotalMilage &gt;= dwNeedMilage. If the guild info or guildcfg is
    /// null, it stays not reached.
    /// </summary>
    public void Init(uint index, RaidLevel guildcfg)
    {
        // The received marker starts hidden and is shown again only at the end, for a reached
        // milestone whose reward is already recorded.
        if (m_Received)
        {
            m_Received.SetActiveRecursively(false);
        }
        Protocol.GuildRaidInfo RaidInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stGuildRaidInfo;
        bool bAllowGetAward = false;
        uint needMilage = 0;
        if ((ssMotorcadeData.m_MyGuildInfo != null) && (guildcfg != null))
        {
            needMilage = guildcfg.dwNeedMilage;
            bAllowGetAward = ssMotorcadeData.m_MyGuildInfo.dwTotalMilage >= needMilage;
        }

        // The name carries the index so OnShowGift can recover it with uint.TryParse.
        this.gameObject.name = index.ToString();
        if (index == 0)
        {
            m_GiftTemp.SetActiveRecursively(false);
            if (m_Dis)
            {
                m_Dis.gameObject.SetActiveRecursively(false);                
            }
            if (m_MileStone)
            {
                m_MileStone.spriteName = "GarageTeam_IconMileageStart";
            }
            if (m_Star)
            {
                // The byte components are divided by 255 because Color takes 0–1 floats, which
                // gives yellow (251, 234, 0).
                m_Star.color = new Color(251.0f / 255.0f, 234.0f / 255.0f, 0 / 255.0f, 1);
            }
            this.gameObject.GetComponent<UIClipEffect>().m_IsStatedShow = false;
        }
        else if (index > 0 && guildcfg != null)
        {
            needMilage = guildcfg.dwNeedMilage;
            if (m_Dis)
            {
                // Integer division drops the remainder, so 12500 shows "12".
                m_Dis.text = (needMilage / 1000).ToString();
            }
            
            if (m_MileStone)
            {
                // Both sprites are swapped only when the star exists; without it, the milestone
                // sprite keeps its prefab value.
                if (bAllowGetAward && m_Star)
                {
                    m_MileStone.spriteName = "GarageTeam_IconMileagePass";
                    m_Star.spriteName = "GarageTeam_Icon1StarA";
                }
                else if (!bAllowGetAward && m_Star)
                {
                    m_MileStone.spriteName = "GarageTeam_IconMileageFail";
                    m_Star.spriteName = "GarageTeam_Icon1StarA_Gray";
                }
            }

            if (m_Gift && bAllowGetAward)
            {
                m_Gift.spriteName = "GarageTeam_Icon1Gift";
                m_Gift.MakePixelPerfect();
            }
            else if (m_Gift && !bAllowGetAward)
            {
                m_Gift.spriteName = "GarageTeam_Icon1Gift_gray";
                m_Gift.MakePixelPerfect();
                // After MakePixelPerfect, the gray gift is set to a fixed 57×51 scale, and its
                // child "UIFX_effect" is turned off.
                this.m_Gift.transform.localScale = new Vector3(57, 51, 1);
                this.m_Gift.transform.FindChild("UIFX_effect").gameObject.SetActiveRecursively(false);
            }
                       
            if (!bAllowGetAward && m_Star)
            {
                m_Star.color = new Color(1, 1, 1, 1);
                this.gameObject.GetComponent<UIClipEffect>().m_IsStatedShow = false;
            }
            else if ((bAllowGetAward && m_Star) && m_Received)
            {
                m_Star.color = new Color(251.0f / 255.0f, 234.0f / 255.0f, 0 / 255.0f, 1); ;
                m_Received.SetActiveRecursively(false);                
            }

            // Only a reached milestone is checked. For index 3, bit 2 is tested: a record of
            // 0b0100 hides the gift, shows the received marker and clears the clip flag.
            if (m_GiftTemp && bAllowGetAward &&
                ( (((uint)(RaidInfo.dwAwardRecord>>((int)index-1))) & 1) != 0))
            {
                m_GiftTemp.SetActiveRecursively(false);
                if (m_Received)
                {
                    m_Received.SetActiveRecursively(true);
                }
                this.gameObject.GetComponent<UIClipEffect>().m_IsStatedShow = false;
            }
        }      
    }

    /// <summary>
    /// The clicked object sits two levels below the entry whose name Init set. A non-numeric name
    /// leaves the index at 0, so no menu opens.
    /// </summary>
    void OnShowGift(GameObject obj)
    {
        GameObject gObj = (GameObject)obj.transform.parent.parent.gameObject;
        string sStarIndex = gObj.name;
        uint wCurStarIndex=0;
        if (uint.TryParse(sStarIndex, out wCurStarIndex))
        {          
            wCurStarIndex = uint.Parse(sStarIndex);
        }
        Protocol.GuildRaidInfo RaidInfo = ssPlayerInfo.m_SelfPlayerBaseInfo.stGuildRaidInfo;
      

        if ((wCurStarIndex>0) )
        {

            // Milestone n maps to the zero-based config entry n − 1.
            Protocol.RaidLevel guildcfg = ssMotorcadeData.m_GuildCfg.astRaidLevel[wCurStarIndex - 1];
            bool bAllowGetAward = false;
            
            if ((ssMotorcadeData.m_MyGuildInfo != null) && (guildcfg != null))
            {               
                bAllowGetAward = ssMotorcadeData.m_MyGuildInfo.dwTotalMilage >= guildcfg.dwNeedMilage;
            }
            // Reached and unclaimed opens the claim menu with the zero-based level. Reached and
            // already claimed matches neither branch, so nothing opens.
            if ((guildcfg!=null) && (bAllowGetAward) && ((((uint)(RaidInfo.dwAwardRecord >> ((int)wCurStarIndex - 1))) & 1) == 0))
            {
                MenuRaidAward menuRaidAward = MenuComponent<MenuRaidAward>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Motorcade/MenuRaidAward");
                if (menuRaidAward != null)
                {
                    menuRaidAward.ShowAward(guildcfg, wCurStarIndex-1);
                }
            }
            else if ((guildcfg != null) && (!bAllowGetAward))
            {
                // An unreached milestone opens a preview of its reward instead.
                MenuRaidPreAward menuRaidAward = MenuComponent<MenuRaidPreAward>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Motorcade/MenuRaidPreAward");
                if (menuRaidAward != null)
                {
                    menuRaidAward.PreShowAward(guildcfg);
                }
            }
        }
    }
}
