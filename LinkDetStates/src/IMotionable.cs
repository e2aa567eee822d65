/// <summary>
/// Implemented by objects that are notified when a root motion finishes.
/// </summary>
public interface IMotionable
{
    void OnRootMotionEnd();
}
