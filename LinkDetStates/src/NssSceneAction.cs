/// <summary>
/// Base of the scene actions a scene trigger fires: the action keeps its type and parameter
/// object, and the action manager hands it the car it runs on before starting it. An instant
/// action ends inside Start; a timed one runs until its Update stops it.
/// </summary>
public abstract class NssSceneAction : ISceneAction
{
    protected NssActionType mType = NssActionType.None;
    protected NssActionParam mParam;
    protected IVehicle mVehicle;
    protected bool mStarted;

    public virtual bool Init(NssActionType nType, NssActionParam actionParam)
    {
        mType = nType;
        mParam = actionParam;
        return mParam != null;
    }

    public void SetVehicle(IVehicle vehicle)
    {
        mVehicle = vehicle;
    }

    public void Start()
    {
        mStarted = true;
        if (!OnStart())
        {
            mStarted = false;
        }
    }

    public void Stop()
    {
        if (mStarted)
        {
            mStarted = false;
            OnStop();
        }
    }

    public virtual void Update(float fDeltaTime)
    {
    }

    public virtual void Release()
    {
        Stop();
        mParam = null;
        mVehicle = null;
    }

    public NssActionParam GetActionParam()
    {
        return mParam;
    }

    public bool GetStartStatu()
    {
        return mStarted;
    }

    /// <summary>
    /// Does the action's work; true while it keeps running after this call.
    /// </summary>
    protected abstract bool OnStart();

    protected virtual void OnStop()
    {
    }
}
