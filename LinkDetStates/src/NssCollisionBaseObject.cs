using UnityEngine;

/// <summary>
/// Put on what a drift car can collide with (cars, scenery, N2O pickups): its kind and, for
/// scene triggers, the trigger name; a hit is announced as a collision event.
/// </summary>
public class NssCollisionBaseObject : MonoBehaviour
{
    public CollisionObjectType mCollisionType = CollisionObjectType.None;
    public string TriggerName = string.Empty;
    /// <summary>
    /// An N2O pickup that gives the big amount.
    /// </summary>
    public bool BigN2o;

    /// <summary>
    /// sourceObject ran into this object: the scene trigger of this name hears of it.
    /// </summary>
    public void ProcessHit(GameObject sourceObject, RaycastHit hitInfo)
    {
        if (string.IsNullOrEmpty(TriggerName))
        {
            return;
        }
        EventParam e = new EventParam(NssEventType.CollisionEnter);
        e.mTriggerName = TriggerName;
        e.mSender = sourceObject;
        GamePub.GetInstance().SendGlobalEvent(e);
    }
}
