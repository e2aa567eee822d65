/*
 * Forwards button clicks to a scene object found by a fixed name, sending OnButtonClick without
 * requiring a receiver method.
 */
using System;
using UnityEngine;

public class NssUIEventDispatcher : MonoBehaviour
{
	protected const string UIEVENT_RECEIVER_NAME = "NssUIEventReceiver";

	private Func<GameObject> mGetReceiverFunc;
	
	public void Start()
	{
		mGetReceiverFunc = ClosureGetUIEventReceiver();
	}
	
	public void OnButtonClick(UIButton uiButton)
	{
		GameObject receiver = mGetReceiverFunc.Invoke();

		receiver.SendMessage("OnButtonClick", uiButton, SendMessageOptions.DontRequireReceiver);
	}
	
	protected Func<GameObject> ClosureGetUIEventReceiver()
	{
		GameObject rec = null;
		// The closure caches the found object in a captured variable, so the scene search repeats
		// only while that value is null. Start must run before OnButtonClick.
		Func<GameObject> GetReceiver_s = delegate() 
		{
			if (rec == null)
			{
				rec = GameObject.Find(UIEVENT_RECEIVER_NAME);
				Debug.Log(rec.name);
			}
			return rec;
		};
		
		return GetReceiver_s;
	}
}
