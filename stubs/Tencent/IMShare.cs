// Stand-in for Tencent iMSDK: sharing and friend invites; no social network here, so each answers "not available".
using System.Collections.Generic;

namespace Tencent.iMSDK
{
    public class IMShareContent
    {
        public static class ShareType
        {
            public const int TEXT = 1;
            public const int TEXT_DIALOG = 2;
            public const int LINK = 3;
            public const int LINK_DIALOG = 4;
            public const int IMAGE = 5;
            public const int IMAGE_DIALOG = 6;
        }

        public int Type;
        public string Title;
        public string Content;
        public string Link;
        public string ImagePath;
        public string ThumbImage;
        public string ExtraJson;
    }

    public class IMFriendContent
    {
        public static class MessageType
        {
            public const int TEXT = IMShareContent.ShareType.TEXT;
            public const int TEXT_DIALOG = IMShareContent.ShareType.TEXT_DIALOG;
            public const int LINK = IMShareContent.ShareType.LINK;
            public const int LINK_DIALOG = IMShareContent.ShareType.LINK_DIALOG;
            public const int IMAGE = IMShareContent.ShareType.IMAGE;
            public const int IMAGE_DIALOG = IMShareContent.ShareType.IMAGE_DIALOG;
        }

        public int Type;
        public string User;
        public string Title;
        public string Content;
        public string Link;
        public string ImagePath;
        public string ThumbImage;
        public string ExtraJson;

        public override string ToString()
        {
            return "IMFriendContent{Type=" + Type + ", User=" + User + ", Title=" + Title + ", Content=" + Content + ", Link=" + Link + "}";
        }
    }

    public class IMShare : IMSingleton<IMShare>
    {
        string mChannel = string.Empty;

        public void Initialize() { }

        public void Initialize(string channel) { SetChannel(channel); }

        public void SetChannel(string channel) { mChannel = channel ?? string.Empty; }

        public string GetChannel() { return mChannel; }

        public void Share(IMShareContent content, ShareCallback callback)
        {
            if (callback != null)
            {
                callback(IMResult.NotSupported<IMResult>("sharing on " + mChannel));
            }
        }
    }

    public class IMFriend : IMSingleton<IMFriend>
    {
        string mChannel = string.Empty;

        public void Initialize(string channel) { SetChannel(channel); }

        public void SetChannel(string channel) { mChannel = channel ?? string.Empty; }

        public void Invite(IMFriendContent content, FriendCallback callback = null)
        {
            Answer(callback, "invites on " + mChannel);
        }

        public void SendMessage(IMFriendContent content, FriendCallback callback = null)
        {
            Answer(callback, "messages on " + mChannel);
        }

        public void GetFriends(int page, int count, FriendCallback callback)
        {
            Answer(callback, "the friend list of " + mChannel);
        }

        static void Answer(FriendCallback callback, string what)
        {
            if (callback != null)
            {
                callback(IMResult.NotSupported<IMFriendResult>(what));
            }
        }
    }
}
