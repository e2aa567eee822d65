// Stand-in for Tencent iMSDK: player feedback; nothing is sent, and there are no new replies.
namespace Tencent.iMSDK
{
    public class IMFeedback : IMSingleton<IMFeedback>
    {
        public void Initialize() { }

        public void SetLanguage(string language) { }

        public void Send(string message) { }

        public void ShowHelpCenter(string title) { }

        // No feedback service, so no reply is waiting: a count of 0.
        public void GetNewMessageCount(FeedbackCallback callback)
        {
            if (callback != null)
            {
                IMFeedbackResult result = new IMFeedbackResult();
                result.RetCode = (int)IMRetCode.RetCode_Success;
                result.Count = 0;
                callback(result);
            }
        }
    }
}
