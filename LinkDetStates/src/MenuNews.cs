using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;


public class MenuNews : MonoBehaviour 
{
    //日期
    public GameObject m_objDate;

    //成员
	private int[] m_reportTypes = new int[] { (int)ENews.EST_Star, (int)ENews.EST_RedMan };
	private int m_iParaIndex;	//排序参数

    //明星
    public GameObject m_objStarName0;
    public GameObject m_objStarName1;
    public GameObject m_objStarPortrait;
    public GameObject m_objStarDetail;

    //爆红男
    public GameObject m_objRedManName;
    public GameObject m_objRedManPortrait;
    public GameObject m_objRedManDetail;

    //小贴士
    public int m_iTipsCount = 3;
    public GameObject m_objTipsDetail;

	private string mSavedFilePath;
	public GameObject m_objShareBtn;
	private bool m_bShared = false;		//是否正在分享

	public static MenuNews Create()
	{
		if (ssGame.LoginCount != 1)
			return null;

		GameObject go = MenuAnnouncement.CreateUIObj("UI/Normal/MenuNews");
		MenuNews newsMenu = go.GetComponent<MenuNews>();
		newsMenu.Init();
		return newsMenu;
	}
	public void Init()
	{
		m_reportTypes[(int)ENews.EST_Star] = UnityEngine.Random.Range(0, (int)EDailyReport.ERT_Count);
		m_reportTypes[(int)ENews.EST_RedMan] = CalcRedManSortType(m_reportTypes[(int)ENews.EST_Star]);

		List<STSortData> friendList = new List<STSortData>();
		friendList.Clear();

		FillListData(ref friendList, m_reportTypes);
        
		//明星
		SetSortIndex((int)ENews.EST_Star);
		friendList.Sort(FuncSort);
		FillStar(friendList[0].playerVisInfo);

		//爆红男
		SetSortIndex((int)ENews.EST_RedMan);
		friendList.Sort(FuncSort);
		FillRedMan(friendList[0].playerVisInfo);

		//小贴士
		FillRandTips();

        //日期
        string strDate = DateTime.Now.ToString("yyyy.MM.dd");
        m_objDate.GetComponent<UILabel>().text = strDate;
	}
	private int CalcRedManSortType(int iExceptType)
	{
		for (int i = 0; i < 20; ++i)
		{
			int iType = UnityEngine.Random.Range(0, (int)EDailyReport.ERT_Count);
			if (iType != iExceptType)
				return iType;
		}
		int iRetType = iExceptType + 1;
		if (iRetType >= (int)EDailyReport.ERT_Count)
			iRetType = 0;

		return iRetType;
	}
	private uint GetReportPara(int iReportType, PlayerDailyReportData dailyPara)
	{
		switch ((EDailyReport)iReportType)
		{
			case EDailyReport.ERT_HighestScore:
				return dailyPara.dwHighestScore;
			case EDailyReport.ERT_PickGold:
				return dailyPara.dwTotalPickGoldCount;
			case EDailyReport.ERT_Task:
				return dailyPara.dwFinlishTaskCount;
			case EDailyReport.ERT_SendHeart:
				return dailyPara.dwSendHeartCount;
			case EDailyReport.ERT_RecvHeart:
				return dailyPara.dwRecvHeartCount;
			case EDailyReport.ERT_RefitVehicle:
				return dailyPara.dwRefitVehicleCount;
			case EDailyReport.ERT_UpgradeRacer:
				return dailyPara.dwUpgradeRacerCount;
			case EDailyReport.ERT_DefeatFriend:
				return dailyPara.dwDefeatFriendCount;
			case EDailyReport.ERT_PKFriend:
				return dailyPara.dwPKFriendCount;
			case EDailyReport.ERT_WinFriend:
				return dailyPara.dwWinFriendCount;
			case EDailyReport.ERT_BePK:
				return dailyPara.dwBePKCount;
			case EDailyReport.ERT_PassedCar:
				return dailyPara.dwPassedCarCount;
			case EDailyReport.ERT_DestroyCar:
				return dailyPara.dwDestroyCarCount;
			case EDailyReport.ERT_DestroyedHelicopter:
				return dailyPara.dwDestroyedHelicopterCount;
			case EDailyReport.ERT_Mileage:
				return dailyPara.dwTotalMileageCount;
			case EDailyReport.ERT_ComboMax:
				return dailyPara.dwContinueComboMaxNum;
		}
		return 0;
	}
	private void Fill1Data(ref List<STSortData> friendList
		, int[] needRecordReports
		, PlayerVisibleBaseInfoForFriendList visibleInfo)
	{
		STSortData firendData;
		firendData = new STSortData();
		firendData.Init();
		firendData.playerVisInfo = visibleInfo;

		for (int type = 0; type < needRecordReports.Length; ++type)
		{
			firendData.m_iSortPara[type] = GetReportPara(needRecordReports[type], visibleInfo.stYesPlayerDailyReportData);
		}

		friendList.Add(firendData);
	}
	private void FillListData(ref List<STSortData> friendList, int[] needRecordReports)
	{
		foreach (var kv in ssFriendData.m_FriendList)
		{
			Fill1Data(ref friendList, needRecordReports, kv.Value);
		}

		//需要加入自己
		PlayerVisibleBaseInfoForFriendList visInfo = ssUtil.ConvertVisibleInfoToFriendInfo(ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo);
		Fill1Data(ref friendList, needRecordReports, visInfo);
	}
	private void SetSortIndex(int iParaIndex)
	{
		m_iParaIndex = iParaIndex;
	}
	public int FuncSort(STSortData a, STSortData b)
	{
		return b.m_iSortPara[m_iParaIndex].CompareTo(a.m_iSortPara[m_iParaIndex]);
	}
	private void FillStar(PlayerVisibleBaseInfoForFriendList playerVisInfo)
	{
		string strName = ssUtil.ShortName(ref playerVisInfo.szName, 6);
		m_objStarName0.GetComponent<UILabel>().text = strName;
		m_objStarName1.GetComponent<UILabel>().text = strName;
		
        UITexture texPortrait = m_objStarPortrait.GetComponent<UITexture>();
        ssNetTextureMgr.Instance.GetPortraitByID(playerVisInfo.dwUID, ref texPortrait, false);     //明星头像

        int iReportType = m_reportTypes[(int)ENews.EST_Star];
        uint iReportValue = GetReportPara(iReportType, playerVisInfo.stYesPlayerDailyReportData);
        string strReportKey = "NewsReportStr_" + iReportType;
        string strStarDetail = String.Format(Localization.instance.Get(strReportKey), iReportValue);  //明星战绩
		m_objStarDetail.GetComponent<UILabel>().text = strStarDetail;
	}
	private void FillRedMan(PlayerVisibleBaseInfoForFriendList playerVisInfo)
	{
		string strName = ssUtil.ShortName(ref playerVisInfo.szName, 6);
		m_objRedManName.GetComponent<UILabel>().text = strName;

        UITexture texPortrait = m_objRedManPortrait.GetComponent<UITexture>();
        ssNetTextureMgr.Instance.GetPortraitByID(playerVisInfo.dwUID, ref texPortrait, false);  //爆红男头像

        int iReportType = m_reportTypes[(int)ENews.EST_RedMan];
        uint iReportValue = GetReportPara(iReportType, playerVisInfo.stYesPlayerDailyReportData);
        string strReportKey = "NewsReportStr_" + iReportType;
        string strDetail = String.Format(Localization.instance.Get(strReportKey), iReportValue);      //爆红男战绩
		m_objRedManDetail.GetComponent<UILabel>().text = strDetail;
	}
	private void FillRandTips()
	{
		int iRand = UnityEngine.Random.Range(0, m_iTipsCount);
		string strTips = Localization.instance.Get("NewsTips_" + iRand);
		m_objTipsDetail.GetComponent<UILabel>().text = strTips;
	}
	private void OnShare()
	{
		if (m_bShared || ssGame.LoginCount != 1)
			return;

		m_bShared = true;
		m_objShareBtn.collider.enabled = false;
		NotifyBufferItem.SetAlphaImm(m_objShareBtn, 0.4f);

        //保存路径
		mSavedFilePath = Utility.streamingAssetsPath + "/tmp.bin";
		ssUtil.DeleteFiles(Utility.streamingAssetsPath, "*.bin");
		mSavedFilePath = Utility.streamingAssetsPath + "/" + System.DateTime.Now.Ticks + ".bin";
		#if !(UNITY_DEBUG || UNITY_EDITOR)
		ScreenCapture.Instance.StartScreenShoot(ScreenCaptureDone, mSavedFilePath);
		#else
		ScreenCaptureDone();
		#endif
	}
	private void ScreenCaptureDone()
	{
		string sFile = mSavedFilePath;
		var ePlatform = ENMOPENPLATTIPSTYPE.OPENPLATEVENTTIPSTYPE_REPORT_SHARE;
		
		uint dataKey = (uint)ePlatform;
		string msg = ssPlayerProfile.Instance.GetShareDataContent(dataKey);
		Share.ShareToTimeline(ePlatform, ssPlayerProfile.Instance.GetShareDataTitle(dataKey), msg, sFile);
	}
	private void OnDoneClick()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public struct STSortData
	{
		public PlayerVisibleBaseInfoForFriendList playerVisInfo;
		public uint[] m_iSortPara;

		public void Init()
		{
			playerVisInfo = null;
			m_iSortPara = new uint[5];
			for (int i = 0; i < 5; ++i )
			{
				m_iSortPara[i] = 0;
			}
		}
	}

	private enum ENews : int
	{
		EST_Star = 0,
		EST_RedMan = 1,
		EST_Count,
	}

	private enum EDailyReport : int
	{
		ERT_HighestScore = 0,
		ERT_PickGold,
		ERT_Task,
		ERT_SendHeart,
		ERT_RecvHeart,
		ERT_RefitVehicle,
		ERT_UpgradeRacer,
		ERT_DefeatFriend,
		ERT_PKFriend,
		ERT_WinFriend,
		ERT_BePK,
		ERT_PassedCar,
		ERT_DestroyCar,
		ERT_DestroyedHelicopter,
		ERT_Mileage,
		ERT_ComboMax,

		ERT_Count,
	}
}
