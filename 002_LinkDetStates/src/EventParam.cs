/// <summary>
/// A global event of the drift game, sent through GamePub to the listeners of its type.
/// </summary>
public class EventParam
{
    public NssEventType mEventType;

    public EventParam(NssEventType eventType)
    {
        mEventType = eventType;
    }
}
