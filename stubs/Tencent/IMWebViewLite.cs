// Stand-in for Tencent iMSDK: the in-game web view; shows nothing but keeps the pages opened, so its status is real.
using System.Collections.Generic;

namespace Tencent.iMSDK
{
    public class IMWebViewLite : IMSingleton<IMWebViewLite>
    {
        readonly List<string> mHistory = new List<string>();
        int mCurrent = -1;

        bool IsOpen { get { return mCurrent >= 0; } }

        public void Initialize() { }

        public void SetCenter(bool center) { }

        public void SetSize(int width, int height) { }

        public void OpenUrl(string url, bool showTitleBar, bool fullScreen)
        {
            if (mCurrent < mHistory.Count - 1)
            {
                mHistory.RemoveRange(mCurrent + 1, mHistory.Count - mCurrent - 1);
            }
            mHistory.Add(url ?? string.Empty);
            mCurrent = mHistory.Count - 1;
        }

        public void GoBack()
        {
            if (mCurrent > 0)
            {
                mCurrent--;
            }
        }

        public void Close()
        {
            mHistory.Clear();
            mCurrent = -1;
        }

        public void GetStatus(WebViewStatusCallback callback)
        {
            if (callback != null)
            {
                IMWebViewStatusResult result = new IMWebViewStatusResult();
                result.RetCode = (int)IMRetCode.RetCode_Success;
                result.IsOpen = IsOpen;
                result.CanGoBack = mCurrent > 0;
                result.CanGoForward = mCurrent >= 0 && mCurrent < mHistory.Count - 1;
                callback(result);
            }
        }

        // Tickets come from the publisher's forum service, which is not here.
        public void GetTicket(WebViewTicketCallback callback)
        {
            if (callback != null)
            {
                callback(IMResult.NotSupported<IMWebViewTicketResult>("forum tickets"));
            }
        }
    }
}
