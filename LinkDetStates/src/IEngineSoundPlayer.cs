/// <summary>
/// EngineSoundPlayer是 内部类没有什么功能接口
/// </summary>
interface IEngineSoundPlayer
{
    void StartEngineSound();
    void StopEngineSound();
    /// <summary>
    /// iIndex selects the sound whose pitch is set; SetVolume takes the same index.
    /// </summary>
    void SetPitch(int iIndex, float fPitch);
    void SetVolume(int iIndex, float fVol);
    void PlayGearShiftSound();
}
