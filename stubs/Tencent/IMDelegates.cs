// Stand-in for Tencent iMSDK: the callback delegates of the SDK modules.
namespace Tencent.iMSDK
{
    public delegate void ShareCallback(IMResult result);
    public delegate void FriendCallback(IMFriendResult result);
    public delegate void GameCallback(IMResult result);
    public delegate void PushCallback(IMResult result);
    public delegate void PushNotifyCallback(string message);
    public delegate void LocationCallback(IMLocationResult result);
    public delegate void FeedbackCallback(IMFeedbackResult result);
    public delegate void WebViewStatusCallback(IMWebViewStatusResult result);
    public delegate void WebViewTicketCallback(IMWebViewTicketResult result);
    public delegate void UserInfoCallback(IMUserInfoResult result);
    public delegate bool DownloadStateCallback(IMDownloadState state);
    public delegate void DownloadProgressCallback(int current, int total);
    public delegate bool DownloadConfirmCallback(string length);
}
