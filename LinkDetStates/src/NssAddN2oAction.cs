/// <summary>
/// N2O pickup action: the car that touched the pickup gains its N2O amount.
/// </summary>
public class NssAddN2oAction : NssSceneAction
{
    public override bool Init(NssActionType nType, NssActionParam actionParam)
    {
        return base.Init(nType, actionParam) && actionParam is NssAddN2oParams;
    }

    protected override bool OnStart()
    {
        IN2oMgr n2oMgr = GamePub.GetInstance().GetModule<IN2oMgr>();
        IN2oUnit unit = (n2oMgr != null && mVehicle != null) ? n2oMgr.GetN2oUnit(mVehicle) : null;
        if (unit != null)
        {
            unit.AddN2o(((NssAddN2oParams)mParam).N2oValue, N2oAddType.N2oItem);
        }
        return false;
    }
}
