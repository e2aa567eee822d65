// Stand-in for Tencent iMSDK: the entry point that hands out each SDK module.
namespace Tencent.iMSDK
{
    public static class IMSDKApi
    {
        public static IMLogin Login { get { return IMLogin.Instance; } }
        public static IMPay Pay { get { return IMPay.Instance; } }
        public static IMShare Share { get { return IMShare.Instance; } }
        public static IMFriend Friend { get { return IMFriend.Instance; } }
        public static IMStat Stat { get { return IMStat.Instance; } }
        public static IMPush Push { get { return IMPush.Instance; } }
        public static IMLocation Location { get { return IMLocation.Instance; } }
        public static IMGameService GameService { get { return IMGameService.Instance; } }
        public static IMFeedback Feedback { get { return IMFeedback.Instance; } }
        public static IMExpansionFilesDownload ExpansionFilesDownload { get { return IMExpansionFilesDownload.Instance; } }
        public static IMSetup Setup { get { return IMSetup.Instance; } }
    }
}
