// Stand-in for Tencent iMSDK: the store's expansion-file download; the game ships whole here, so there is nothing to fetch.
namespace Tencent.iMSDK
{
    public enum IMDownloadState
    {
        IDLE = 0,
        COMPLETED = 3,
    }

    public class IMExpansionFilesDownload : IMSingleton<IMExpansionFilesDownload>
    {
        IMDownloadState mState = IMDownloadState.IDLE;

        public void PreSetUserConfirmListener(DownloadConfirmCallback confirm) { }

        public void SetCustomFetchURL(string url) { }

        // No expansion file is missing, so the download is complete at once.
        public void Initialize(string appName, DownloadStateCallback onState, DownloadProgressCallback onProgress, string tag)
        {
            mState = IMDownloadState.COMPLETED;
            if (onProgress != null)
            {
                onProgress(0, 0);
            }
            if (onState != null)
            {
                onState(mState);
            }
        }

        public IMDownloadState GetCurrentState() { return mState; }

        public void RequestPauseDownload() { }

        public void RequestContinueDownload() { }
    }
}
