/*
 * An award event type built on dfBaseEvent. Its two-argument Initialize returns at once without
 * calling the base Initialize, so EventDeistance and ListGenMecha are left unchanged.
 */
using SSRes;

public class dfAwardMechaEvent : dfBaseEvent
{
    private SSRes.FlightModeEvent m_stNextEvent;

    // 时间控制组
    float[] fGenerateTime = null;
    float m_fEndDelayTime = 0.0f;

    // 奖励值设置
    float m_fStarDistance = 0.0f;
    int m_iWaveNum = 0;
    int m_iGenAwardNum = 0;

    public dfAwardMechaEvent()
    {
    
    }

    public void Initialize(SSRes.FlightModeEvent stNextEvent, uint dwEventDistance)
    {
        return;
    }

}
