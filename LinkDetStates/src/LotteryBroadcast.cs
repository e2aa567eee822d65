/*
 * Plays queued ticker messages one at a time on a scrolling label, each repeated its own number of
 * times. PushMsg queues a message and starts it at once if nothing is running. Each run resets the
 * label to m_labInitPos, and Update ends the run after m_fInvokeTime seconds, then starts the next
 * repeat or the next message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LotteryBroadcast : SimpMonoSingleton<LotteryBroadcast>
{
    private Queue<BroadcastMsg> m_MsgQueue = new Queue<BroadcastMsg>();

    private BroadcastMsg m_curBroadcastMsg = null;
    
    public UILabel m_labMove = null;
    public Vector3 mScrllSpeed = new Vector3(70, 0f, 0f);
    public Vector3 m_labInitPos = new Vector3(370, 7f, -3f);
    public float m_fInvokeTime = 7f;
    
	private float m_fMsgRunStartTime = -1f;
    
    private class BroadcastMsg
    {
        public int m_iLoop;
        public string m_strMsg;
    };
    
    void Awake()
	{
		SetStPointer(this);	
	}
	
	void OnDestroy()
	{
		SetStPointer( null );
        ClearMsg();
	}
    
    public void PushMsg(int iLoop, string strMsg)
    {
        BroadcastMsg curBM = new BroadcastMsg();
        curBM.m_iLoop = iLoop;
        curBM.m_strMsg = strMsg;
        m_MsgQueue.Enqueue(curBM);
        _CheckMsgQueue();
    }
    
    public void ClearMsg()
    {
        m_MsgQueue.Clear();
    }
    
    public void ClearText()
    {
        if (m_labMove)
        {
            m_labMove.text = string.Empty;
        }
    }
    
    private void _CheckMsgQueue()
    {
        if (m_MsgQueue.Count > 0 && m_curBroadcastMsg == null)
        {
            m_curBroadcastMsg = m_MsgQueue.Dequeue();
            _CheckCurMsg();
        }
    }
    
    private void _CheckCurMsg()
    {
        // A message queued with a loop count of 0 or less is dropped without showing and the next
        // one is taken at once.
        if (m_curBroadcastMsg.m_iLoop > 0)
        {
            --m_curBroadcastMsg.m_iLoop;
            _OnSingleMsgRun(m_curBroadcastMsg.m_strMsg);
        }
        else
        {
            m_curBroadcastMsg = null;
            _CheckMsgQueue();
        }
    }
    
    private void _OnSingleMsgRun(string strMsg)
    {
        m_labMove.text = strMsg;
        m_labMove.transform.localPosition = m_labInitPos;
        m_fMsgRunStartTime = Time.time;
    }
    
    private void _OnSingleMsgRunEnd()
    {
        _CheckCurMsg();
    }
    
	void Update()
	{
		// m_fMsgRunStartTime is -1 while no run is active.
		if (m_fMsgRunStartTime > 0f && (Time.time - m_fMsgRunStartTime) > m_fInvokeTime)
		{
			m_fMsgRunStartTime = -1f;
            _OnSingleMsgRunEnd();
		}
    	// The label scrolls every frame, even between runs: at 70 units/s a 7 s run moves it 490
    	// units left, from x 370 to -120.
    	m_labMove.transform.localPosition -= this.mScrllSpeed * Time.deltaTime;
	}
}
