/// <summary>
/// Receives the global events it registered for (see GamePub.RegisterEventListener).
/// </summary>
public interface INssEventListener
{
    int OnEvent(EventParam e);
}
