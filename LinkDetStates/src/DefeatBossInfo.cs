/// <summary>
/// Plain data holders: a boss result with BossID, AssessStar and a DieInBoss flag, and per-buff
/// counters of cars destroyed or passed and of coins pulled in.
/// </summary>
public class DefeatBossInfo
{
    public uint BossID;
    public uint AssessStar;
    public bool DieInBoss;
}


public class BufferGain
{
    public int No2DestroyCarNum;//车越多分越多
    public int MagneticGoldNum; //v吸出金币
    public int MachineGunDestroyCarNum;//加速带飞后，路过的车
    public int EnergyBombDestroyCarNum;//破坏当前车道内的车
    public int GhostPassCarNum;//无敌直接撞过去
    public int LargerTransDestroyCarNum;//路过的车
    public int CrazyRushDestroyCarNum; //附近的车
}
