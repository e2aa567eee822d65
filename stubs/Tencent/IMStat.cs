// Stand-in for Tencent iMSDK: statistics reporting; nothing is sent anywhere.
using System.Collections.Generic;

namespace Tencent.iMSDK
{
    public class IMStat : IMSingleton<IMStat>
    {
        readonly List<string> mFilters = new List<string>();

        public void Initialzie() { }

        public void SetFilter(List<string> filters)
        {
            mFilters.Clear();
            if (filters != null)
            {
                mFilters.AddRange(filters);
            }
        }

        public void ClearFilter() { mFilters.Clear(); }

        public void ReportEvent(string eventName, bool isRealTime = false) { }

        public void TrackEventBegin(string eventName) { }

        public void TrackEventEnd(string eventName) { }

        public void SpeedTest(List<string> hostDomains) { }

        public void SpeedTest(Dictionary<string, int> hosts) { }
    }
}
