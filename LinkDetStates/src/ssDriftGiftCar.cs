/*
 * Requests a gift drift car by index and handles the reply. The drift car info is requested again
 * whatever the outcome; success opens the exchange result menu with the granted car id; a server
 * error shows its tip in a popup; a transport failure goes to the network default handler.
 */
using Protocol;

//漂移车详细信息
public class ssDriftGiftCar
{

	// 获得自己的奖励车.
	public static void ReqGetDiftCar(int index)
	{
		CSMsg reqCmd = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_GETGAFTCAR);
		CSReqGetGiftCar info = reqCmd.stMsgPara.stCSReqGetGiftCar;
		info.bGiftIndex = (byte)index;
		Network.Instance.SendCSMsg(ref reqCmd, ResGetGiftCar);
	}

	static void ResGetGiftCar(CSMsgResult result, CSMsg msg)
	{
		dwPlayerDriftCarMgr.ReqGetDriftCarInfo();
		
		if (result == CSMsgResult.SCMR_OK)
		{
			CSResGetGiftCar cmd = msg.stMsgPara.stCSResGetGiftCar;
			if (ssUtil.IsSuccessfulResponse(cmd.stResultInfo))
			{
				dwMenuExchangeCarResult.Create(cmd.dwGiftCarID);
			}
			else
			{
				ErrorHandler(cmd.stResultInfo);
			}
		}
		else
		{
			Network.Instance.DefaultErrorHandler(true);
		}
	}

	static void ErrorHandler(PromptInfo errorInfo)
	{
		if (errorInfo != null)
		{
			string strTips = ssUtil.GetTipsString(errorInfo);
			
			ENMCLIENTERRORCODE errorCode = (ENMCLIENTERRORCODE)(errorInfo.wID);
			
			// Every error code takes the default branch and shows the tip; a null result shows
			// nothing.
			switch (errorCode)
			{
				default:
				{					
					MenuPopUp.Create (MenuPopUp.eStyle.Done, null, null, strTips);
					break;
				}
			}
		}
		else
		{
		}
	}
}
