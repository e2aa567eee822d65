/*
 * Drives the speaker purchase panel. Awake hooks the cancel, confirm and count-change callbacks of
 * the exchange panel. Show fills in the remaining quota and a zero cost, then shows the panel.
 * Each count change updates the cost as count times the configured unit cost. ResponseBuySpeaker
 * hides the panel and raises OnSpeakerBuySuccess.
 */
using UnityEngine;
using SSRes;

public class BuySpeakerPanel : MonoBehaviour 
{
	public UILabel m_TotalCanBuy;
	public UILabel m_DiamondCost;

	private UICommonExchangePanel m_CommonExchangePanel;

	public delegate void VoidDelegate();
	public event VoidDelegate OnSpeakerBuySuccess;

	// Use this for initialization
	void Awake () 
	{
		m_CommonExchangePanel = GetComponent<UICommonExchangePanel>();
		if (m_CommonExchangePanel != null)
		{
			m_CommonExchangePanel.OnCancelBtnClick = CancelBuy;
			m_CommonExchangePanel.OnConfirmBtnClick = ConfirmBuy;
			m_CommonExchangePanel.OnNumChange = NumChangeEvent;
		}
	}

	public void Show()
	{

		// Remaining quota is the configured maximum minus the count already owned. For example, a
		// maximum of 10 with 12 owned gives -2, shown as 0. The clamp sits inside the label check,
		// so it only applies when m_TotalCanBuy is assigned.
		int nHasBuyCnt = ssChatData.GetCommonConfIntVal((SSRes.CHAT_COMM_CONF)CHAT_COMM_CONF.CHAT_COMM_CONF_MAX_CHAT_ANNOUNCE_CNT) - ssChatData.m_SpeakerCnt;

		if (m_TotalCanBuy != null)
		{
			if (nHasBuyCnt < 0)
			{
				nHasBuyCnt = 0;
			}
			m_TotalCanBuy.text = nHasBuyCnt.ToString();
		}
		if (m_DiamondCost != null)
			m_DiamondCost.text = "0";

		if (m_CommonExchangePanel != null)
		{
			m_CommonExchangePanel.RefreshControl(0,nHasBuyCnt ,0,1);
		}

		gameObject.SetActive(true);
	}

	void CancelBuy()
	{
		gameObject.SetActive(false);
	}

	void ConfirmBuy()
	{
		RequestBuySpeaker();
	}

	void NumChangeEvent()
	{
		if (m_CommonExchangePanel != null && m_DiamondCost != null)
		{
			int nDiamondCost = ssChatData.GetCommonConfIntVal((SSRes.CHAT_COMM_CONF)CHAT_COMM_CONF.CHAT_COMM_CONF_ANNOUNCE_COST_GOLD);
			// For example, 3 selected at a unit cost of 20 shows "60".
			m_DiamondCost.text = (m_CommonExchangePanel.currentNum * nDiamondCost).ToString();
		}
	}

	void RequestBuySpeaker()
	{

	}

	void ResponseBuySpeaker()
	{
		// Hides the panel before raising the event.
		gameObject.SetActive(false);
		if (OnSpeakerBuySuccess != null)
		{
			OnSpeakerBuySuccess();
		}
	}
}
