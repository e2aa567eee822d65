// Stand-in for Tencent iMSDK: social SDK set-up; there is no Facebook SDK here, so set-up fails.
namespace Tencent.iMSDK
{
    public class IMSetup : IMSingleton<IMSetup>
    {
        public bool FacebookSetup() { return false; }
    }
}
