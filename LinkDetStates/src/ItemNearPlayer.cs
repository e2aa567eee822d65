/*
 * Fills one row of a nearby-players list from an LBSPlayerDetail. The row shows the weekly best
 * score, name, portrait, gender, distance, car icon and class, and VIP markers. Friends and the
 * local player get their portrait by ID and a distinct background. Everyone else gets it from the
 * URL in the payload. The row keeps the player's uid and remaining message count; OnPlayerInfo
 * passes both to the player info menu, and ReduceSendCount lowers the count.
 */
using UnityEngine;
using Protocol;

public class ItemNearPlayer : MonoBehaviour
{
	public GameObject m_VipFlag;
	public UITexture portrait;
	private Texture defaultPortrait;
	public UILabel nameLabel;
	public UISprite sex;
	public UILabel score;
	public UILabel noScore;
	public UILabel distance;
	public UISprite carIcon;
	public UILabel rank;
	public Color FriendColor;
    public UISprite m_BG;

    private uint id;
    /// <summary>
    /// Taken from the payload in Init, lowered by ReduceSendCount, and passed to the player info
    /// menu.
    /// </summary>
    private int remainSendMsgCount;

    void Awake()
    {
        defaultPortrait = portrait.mainTexture;
    }

    public void Init(LBSPlayerDetail item)
    {
        id = item.stPlayerVisibleBaseInfoForLbsList.dwUID;

        // A zero weekly score hides the number label and shows the no-score label instead.
        if (item.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreThisWeek > 0)
		{	
            score.enabled = true;
            noScore.enabled = false;
            score.text = ssUtil.FmtNum((long)item.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreThisWeek);
		}
        else
        {
            score.enabled = false;
            noScore.enabled = true;
        }

        nameLabel.text = StringUtility.UTF8BytesToString(ref item.stPlayerVisibleBaseInfoForLbsList.szName);
        string urlStr = StringUtility.UTF8BytesToString(ref item.stPlayerVisibleBaseInfoForLbsList.szPlayerPotraitURL);

        // The default texture is restored before either portrait request, so the default shows
        // until the request fills in the portrait.
        portrait.mainTexture = defaultPortrait;
        // The background sprite changes only for friends and the local player; other rows keep
        // their prefab background. Only friends other than the local player get the coloured
        // "(Friend)" suffix.
        if (ssFriendData.m_FriendList.ContainsKey(id) || id == ssPlayerInfo.ID)
        {
            ssNetTextureMgr.Instance.GetPortraitByID(id, ref portrait, false);
            if (id != ssPlayerInfo.ID)
            {
                nameLabel.text += ssUtil.FormatColor(FriendColor)
                               + "(" + Localization.instance.Get("Friend") + ")";
                m_BG.spriteName = "InsidePanelBG2";
            }
            else
            {
                m_BG.spriteName = "InsidePanelBG1";
            }
        }
        else
        {
            ssNetTextureMgr.Instance.GetPortraitByUrl(urlStr,
                                    item.stPlayerVisibleBaseInfoForLbsList.dwUID,
                                    ref portrait, false);
        }

        // The GameObject is named after the raw weekly score string, which is not zero-padded.
        name = item.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreThisWeek.ToString();

        if (item.stPlayerVisibleBaseInfoForLbsList.bGender == 1)
        {
            sex.spriteName = "IconMale";
        }
        else if (item.stPlayerVisibleBaseInfoForLbsList.bGender == 2)
        {
            sex.spriteName = "IconFemale";
        }
        else
        {
            sex.spriteName = "IconUnknown";
        }

        // The distance comes from the position data in the payload and is formatted by
        // FillDistance.
        FillDistance(item.stLBSPlayerPos.iDistance);

        if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(
            item.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreVehicleThisWeek))
        {
            // The car icon sprite is named by the vehicle ID itself and is set only when that ID
            // is in the thing data.
            carIcon.spriteName = item.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreVehicleThisWeek.ToString();

            carIcon.MakePixelPerfect();
        }

        // Like the icon lookup above, the class is only set when the car ID is in the vehicle
        // data.
        if (ssGame.Instance.m_PlayerProfile.m_VehicleData.ContainsKey(
            item.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreVehicleThisWeek))
        {
            sbyte rate = ssGame.Instance.m_PlayerProfile.m_VehicleData[
                item.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreVehicleThisWeek].chRate;

            VEHICLE_TYPE type = (VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[
                item.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreVehicleThisWeek].bVehicleType;
            // The class sprite name joins a prefix and the vehicle's rate. For example, rate 3
            // gives "FriendClass3", "FriendClassR3" for realistic vehicles and "FriendClassT3" for
            // top-speed vehicles.
            string spriteName = "FriendClass" + rate;
            if (type == VEHICLE_TYPE.ENMVEHICLE_TYPE_REALISTIC)
            {
                spriteName = "FriendClassR" + rate;
            }
            else if (type == VEHICLE_TYPE.ENMVEHICLE_TYPE_TOPSPEED)
            {
                spriteName = "FriendClassT" + rate;
            }
            transform.FindChild("Class").GetComponent<UISprite>().spriteName = spriteName;
        }

        rank.text = rank.ToString();

        remainSendMsgCount = item.bRemainSendMsgNum;

        // The VIP flag is hidden for level 0 or below and is never re-activated here.
        if (item.stPlayerVisibleBaseInfoForLbsList.bVipLevel <= 0)
        {
            m_VipFlag.SetActiveRecursively(false);
        }

        var icon = transform.Find("Icon_QQVip").GetComponent<UISprite>();
        if (icon != null)
        {
            int qlevel = ssUtil.GetQQVipLevelByUID(id);
            icon.spriteName = ssUtil.GetQQVipSpriteName(qlevel);
            // The icon is shown only when the looked-up level is positive; its sprite name comes
            // from that same level.
            icon.gameObject.SetActive(qlevel > 0);
        }
    }

    /// <summary>
    /// The count is clamped so it never goes below zero, however many times this is called.
    /// </summary>
    public void ReduceSendCount()
    {
        remainSendMsgCount--;
        if (remainSendMsgCount < 0)
        {
            remainSendMsgCount = 0;
        }
    }

    /// <summary>
    /// Converts the 0-based order to a 1-based rank, so order 0 shows "1".
    /// </summary>
    void OnOrderChange(int newOrder)
    {
        rank.text = (newOrder + 1).ToString();
    }

    /// <summary>
    /// Rounds up to the next 100 metres. 250 gives 250/100 + 1 = 3, shown as "300". An exact
    /// multiple such as 300 still goes up, to "400". Only 0 shows "0".
    /// </summary>
    void FillDistance(int dist)
    {
        int distNum = dist / 100 + 1;

        if (dist == 0)
        {
            distNum = 0;
        }

        distance.text = (distNum * 100).ToString() 
                      + Localization.instance.Get("MeterAway");
    }

    void OnPlayerInfo()
    {
        MenuComponent<MenuPlayerInfo>.Instance.Open(id, ViewGarage.UIState.SOCIAL, remainSendMsgCount, true);
    }
}
