/*
 * Tracks whether the player can still claim the reward for reporting profile data, and what that
 * award is, in static state shared by two request/response pairs. The check request stores the
 * award and whether it is still claimable. The modify request submits the name and portrait,
 * clears the claim flag when the server gives the award, and notifies the profile menu. Read-only
 * properties decode the stored award by its content type. Each request opens a loading menu that
 * its response force-deletes on both outcomes.
 */
using Protocol;

public class ssPlayerExtraData
{
	private const string LoadingExtra = "LoadingExtra";
	
	private static AwardInfo award = null;
	private static bool canReceiveReward = false;

	public static bool CanReceiveReward
	{
		get
		{
			return canReceiveReward;
		}
	}
	
	public static AwardInfo Award
	{
		get
		{
			return award;
		}
	}
	
	/// <summary>
	/// Returns the invalid type when no award has been stored yet.
	/// </summary>
	public static ENMAWARDCONTENTTYPE AwardType
	{
		get
		{
			if (null != award)
			{
				return (ENMAWARDCONTENTTYPE)award.bContentType;
			}
			return ENMAWARDCONTENTTYPE.ENM_AWARDTYPE_INVALID;
		}
	}
	
	/// <summary>
	/// Yields null unless an award exists and its type is item.
	/// </summary>
	public static ItemValueInfo AwardItem
	{
		get
		{
			if (null != award)
			{
				if (AwardType == ENMAWARDCONTENTTYPE.ENM_AWARDTYPE_ITEM)
				{
					return award.stContent.stItemValue;
				}
			}
			return null;
		}
	}
	
	/// <summary>
	/// Picks the count field that matches the award type. Item or unlisted types, or a missing
	/// award, give 0.
	/// </summary>
	public static uint AwardAmount
	{
		get
		{
			if (null != award)
			{
				switch (AwardType)
				{
				case ENMAWARDCONTENTTYPE.ENM_AWARDTYPE_TREASURE:
					return award.stContent.dwExpNum;
				case ENMAWARDCONTENTTYPE.ENM_AWARDTYPE_TAEL:
					return award.stContent.dwGoldNum;
				case ENMAWARDCONTENTTYPE.ENM_AWARDTYPE_TIRE:
					return award.stContent.dwTireNum;
				case ENMAWARDCONTENTTYPE.ENM_AWARDTYPE_TROPHY:
					return award.stContent.dwTrophyNum;
				}
			}
			return 0;
		}
	}

	public static void RequestCheckPlayerExtraData()
	{
		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_CS_CHECK_REPORTPROFILE_AWARD);
		
		CSReqCheckReportProfileAwardPara para = msg.stMsgPara.stReqCheckReportProfileAwardPara;
		para.bDunmyData = (byte)eConst.e0;
		
		MenuLoading.Create(LoadingExtra, string.Empty);
		Network.Instance.SendCSMsg(ref msg, ResponseCheckPlayerExtraData);
	}
	
	private static void ResponseCheckPlayerExtraData(CSMsgResult result, CSMsg msg)
	{
		if (result == CSMsgResult.Done)
		{
			CSResCheckReportProfileAwardPara para = msg.stMsgPara.stResCheckReportProfileAwardPara;
			// The award is claimable only when the server reports it as not yet taken, that is,
			// zero.
			canReceiveReward = (para.bAlreadyTakenAward == 0);
			award = para.stAwardInfo;
		}
		else
		{
			Network.Instance.DefaultErrorHandler(false);
		}
		
		MenuLoading.ForceDeleteObject();
	}
	
	public static void RequestModifyPlayerExtraData(string name, string portrait, string email)
	{
		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_CS_GET_REPORTPROFILE_AWARD);
		
		CSReqGetReportProfileAwardPara para = msg.stMsgPara.stReqGetReportProfileAwardPara;
		para.bDunmyData = (byte)eConst.e1;
		
		para.szName = StringUtility.StringToUTF8Bytes(name);
		para.szPlayerPotraitURL = StringUtility.StringToUTF8Bytes(portrait);
		
		MenuLoading.Create(LoadingExtra, string.Empty);
		Network.Instance.SendCSMsg(ref msg, ResponseModifyPlayerExtraData);
	}
	
	private static void ResponseModifyPlayerExtraData(CSMsgResult result, CSMsg msg)
	{
		if (result == CSMsgResult.Done)
		{
			CSResGetReportProfileAwardPara para = msg.stMsgPara.stResGetReportProfileAwardPara;
			// Any nonzero flag counts as the award being given.
			bool willGiveAward = (para.bIsGiveAward != (byte)eConst.e0);
			// Captured before the flag is cleared, so the menu reports a new reward only if it was
			// still claimable before this response.
			bool couldReceiveReward = canReceiveReward;
			if (willGiveAward)
			{
				canReceiveReward = false;
			}
			award = para.stAwardInfo;
			// State is updated even when no profile menu instance exists; only the notification is
			// skipped.
			if (MenuComponent<MenuProfile>.HasInstance)
			{
				MenuComponent<MenuProfile>.Instance.OnSetProfileSuccess(willGiveAward && couldReceiveReward);
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(false);
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuProfile_Change_Failed"));
		}
		
		MenuLoading.ForceDeleteObject();
	}
}
