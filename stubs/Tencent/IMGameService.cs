// Stand-in for Tencent iMSDK: the store's game services (achievements, leaderboards); none here, so each answers "not available".
namespace Tencent.iMSDK
{
    public class IMGameService : IMSingleton<IMGameService>
    {
        public void Initialize() { }

        public void CheckGMSInstall(GameCallback callback) { Answer(callback, "game services"); }

        public void Setup(GameCallback callback) { Answer(callback, "game services"); }

        public void UnlockAchieve(string achievementId, GameCallback callback) { Answer(callback, "achievements"); }

        public void SetScore(string leaderboardId, int score, GameCallback callback) { Answer(callback, "leaderboards"); }

        public void ShowAchieves() { }

        public void ShowLeaderBoard(string leaderboardId) { }

        static void Answer(GameCallback callback, string what)
        {
            if (callback != null)
            {
                callback(IMResult.NotSupported<IMResult>(what));
            }
        }
    }
}
