using UnityEngine;

/// <summary>
/// A global event of the drift game, sent through GamePub to the listeners of its type; a
/// collision event names the trigger that was hit and the object that hit it.
/// </summary>
public class EventParam
{
    public NssEventType mEventType;
    public string mTriggerName;
    public GameObject mSender;

    public EventParam(NssEventType eventType)
    {
        mEventType = eventType;
    }
}
