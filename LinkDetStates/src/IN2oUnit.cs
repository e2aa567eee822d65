public interface IN2oUnit
{
    void Release();

    void Init();

    void Update(float deltatime);

    /// <summary>
    /// 增加N2o
    /// </summary>
    void AddN2o(float fNo2, N2oAddType addType);
    
    /// <summary>
    /// 使用Oil N 减少
    /// </summary>
    /// <param name="fNo2"></param>
    void LoseN2o(float fNo2);

    /// <summary>
    /// 是否动用Oil
    /// </summary>
    void ActiveN2o();         // 开始改变N2O界面状态进行开始Oil喷气

    /// <summary>
    /// 是否开始大Oil
    /// </summary>
    void ActiveSuperN2o();

    /// <summary>
    /// 是否开始小加速喷气
    /// </summary>
    void ActiveSmallBoost();

    /// <summary>
    /// StopN2o ends whichever boost was started by ActiveN2o, ActiveSuperN2o or ActiveSmallBoost.
    /// </summary>
    void StopN2o();

    /// <summary>
    /// 获取Oil状
    /// </summary>
    /// <returns></returns>
    N2oStatu GetCurStatu();

    N2oInfo GetN2oInfo();
    VehicleNo2Param GetNo2Param();
};
