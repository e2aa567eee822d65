/// <summary>
/// Camera contract with setup, a per-frame update by delta time, and teardown.
/// </summary>
public interface ICamera
{
    void Init();
    void Release();
    void UpdateCamera(float deltaTime);
} 
