using UnityEngine;

/// <summary>
/// A quantity picker with cancel and confirm buttons: the add and subtract buttons move
/// currentNum by the step within [min, max], the label shows it and OnNumChange reports each change.
/// </summary>
public class UICommonExchangePanel : MonoBehaviour
{
	public delegate void VoidDelegate();

	public GameObject m_CancelBtn;
	public GameObject m_ConfirmBtn;
	public GameObject m_AddBtn;
	public GameObject m_SubBtn;
	public UILabel m_NumLabel;

	public VoidDelegate OnCancelBtnClick;
	public VoidDelegate OnConfirmBtnClick;
	public VoidDelegate OnNumChange;

	int mMinNum;
	int mMaxNum;
	int mCurrentNum;
	int mStep = 1;

	public int currentNum
	{
		get { return mCurrentNum; }
	}

	void Awake()
	{
		Listen(m_CancelBtn, OnCancel);
		Listen(m_ConfirmBtn, OnConfirm);
		Listen(m_AddBtn, OnAdd);
		Listen(m_SubBtn, OnSub);
	}

	static void Listen(GameObject go, UIEventListener.VoidDelegate handler)
	{
		if (go == null) return;
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		listener.onClick = handler;
	}

	/// <summary>Sets the range, the current value (clamped) and the step, and shows them.</summary>
	public void RefreshControl(int minNum, int maxNum, int current, int step)
	{
		mMinNum = minNum;
		mMaxNum = Mathf.Max(minNum, maxNum);
		mStep = Mathf.Max(1, step);
		SetNum(current);
	}

	void SetNum(int num)
	{
		mCurrentNum = Mathf.Clamp(num, mMinNum, mMaxNum);
		if (m_NumLabel != null) m_NumLabel.text = mCurrentNum.ToString();
		if (OnNumChange != null) OnNumChange();
	}

	void OnAdd(GameObject go)
	{
		SetNum(mCurrentNum + mStep);
	}

	void OnSub(GameObject go)
	{
		SetNum(mCurrentNum - mStep);
	}

	void OnCancel(GameObject go)
	{
		if (OnCancelBtnClick != null) OnCancelBtnClick();
	}

	void OnConfirm(GameObject go)
	{
		if (OnConfirmBtnClick != null) OnConfirmBtnClick();
	}
}
