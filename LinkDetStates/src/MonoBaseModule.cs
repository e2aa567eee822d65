using UnityEngine;

/// <summary>
/// Base of the scene modules of the drift game: a module registers itself with GamePub when it
/// wakes and leaves it when destroyed; it keeps its name and the GamePub it belongs to.
/// </summary>
public abstract class MonoBaseModule : MonoBehaviour, IModule
{
    protected IGamePub mGamePub;
    protected string mModuleName;

    protected virtual void Awake()
    {
        GamePub.GetInstance().RegisterModule(this);
    }

    protected virtual void OnDestroy()
    {
        if (mGamePub is GamePub)
        {
            ((GamePub)mGamePub).UnRegisterModule(this);
        }
        mGamePub = null;
    }

    public virtual void Release()
    {
    }

    public void SetModuleName(string name)
    {
        mModuleName = name;
    }

    public string GetModuleName()
    {
        return mModuleName;
    }

    public void SetGamePub(IGamePub gamepub)
    {
        mGamePub = gamepub;
    }

    public IGamePub GetGamePub()
    {
        return mGamePub;
    }
}
