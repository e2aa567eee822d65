public interface IN2oMgr : IModule
{
    /// <summary>
    /// There is one unit for each vehicle, and RemoveN2oUnit must be called when that vehicle goes
    /// away.
    /// </summary>
    IN2oUnit GetN2oUnit(IVehicle vehicle);

    void RemoveN2oUnit(IVehicle vehicle);

    /// <summary>
    /// 是否开启更新
    /// </summary>
    /// <param name="bStart"></param>
    void StartN2oMgrUpdate(bool bStart);
}
