/// <summary>
/// Contract for a noise sound player: start, stop, and set pitch and volume as floats.
/// </summary>
interface IWndNoisePlayer
{
	void StartNoiseSound();
	void StopNoiseSound();
	void SetPitch(float fPitch);
	void SetVolume(float fVol);
}
