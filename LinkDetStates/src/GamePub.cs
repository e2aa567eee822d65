using System.Collections.Generic;

/// <summary>
/// The drift game's module registry: modules register here, are looked up by the interface they
/// implement, are released with the state they belong to, and share global events.
/// </summary>
public class GamePub : IGamePub
{
    static GamePub sInstance;

    public static GamePub GetInstance()
    {
        if (sInstance == null)
        {
            sInstance = new GamePub();
        }
        return sInstance;
    }

    class ModuleEntry
    {
        public IModule module;
        public ModuleStateType state;
    }

    readonly List<ModuleEntry> mModules = new List<ModuleEntry>();
    readonly Dictionary<NssEventType, List<EventDelegate>> mListeners = new Dictionary<NssEventType, List<EventDelegate>>();
    ModuleStateType mState = ModuleStateType.ModuleStateLobby;

    /// <summary>
    /// Adds a module under the current state; a module registered twice stays once.
    /// </summary>
    public void RegisterModule(IModule module)
    {
        if (module == null || FindEntry(module) >= 0)
        {
            return;
        }
        ModuleEntry entry = new ModuleEntry();
        entry.module = module;
        entry.state = mState;
        mModules.Add(entry);
        module.SetGamePub(this);
        if (string.IsNullOrEmpty(module.GetModuleName()))
        {
            module.SetModuleName(module.GetType().Name);
        }
    }

    public void UnRegisterModule(IModule module)
    {
        int index = FindEntry(module);
        if (index >= 0)
        {
            mModules.RemoveAt(index);
        }
    }

    int FindEntry(IModule module)
    {
        for (int i = 0; i < mModules.Count; ++i)
        {
            if (ReferenceEquals(mModules[i].module, module))
            {
                return i;
            }
        }
        return -1;
    }

    public void Release()
    {
        List<ModuleEntry> modules = new List<ModuleEntry>(mModules);
        mModules.Clear();
        for (int i = 0; i < modules.Count; ++i)
        {
            modules[i].module.Release();
            modules[i].module.SetGamePub(null);
        }
        mListeners.Clear();
        mState = ModuleStateType.ModuleStateLobby;
    }

    public void InitModule(ModuleStateType t)
    {
        mState = t;
    }

    /// <summary>
    /// Releases and drops the modules registered under state t, the latest first; they are
    /// dropped only after all of them are released, so a module can still reach the others while
    /// it releases. Leaving the game state returns to the lobby state.
    /// </summary>
    public void DeInitModule(ModuleStateType t)
    {
        List<ModuleEntry> released = new List<ModuleEntry>();
        for (int i = mModules.Count - 1; i >= 0; --i)
        {
            if (mModules[i].state == t)
            {
                released.Add(mModules[i]);
            }
        }
        for (int i = 0; i < released.Count; ++i)
        {
            released[i].module.Release();
        }
        for (int i = 0; i < released.Count; ++i)
        {
            mModules.Remove(released[i]);
            released[i].module.SetGamePub(null);
        }
        if (mState == t)
        {
            mState = ModuleStateType.ModuleStateLobby;
        }
    }

    public ModuleStateType GetModuleState()
    {
        return mState;
    }

    public T GetModule<T>() where T : IModule
    {
        for (int i = 0; i < mModules.Count; ++i)
        {
            if (mModules[i].module is T)
            {
                return (T)mModules[i].module;
            }
        }
        return default(T);
    }

    public void SendGlobalEvent(EventParam e)
    {
        if (e == null)
        {
            return;
        }
        List<EventDelegate> listeners;
        if (mListeners.TryGetValue(e.mEventType, out listeners))
        {
            EventDelegate[] snapshot = listeners.ToArray();
            for (int i = 0; i < snapshot.Length; ++i)
            {
                snapshot[i](e);
            }
        }
    }

    public bool RegisterEventListener(NssEventType eType, EventDelegate dlg)
    {
        if (dlg == null)
        {
            return false;
        }
        List<EventDelegate> listeners;
        if (!mListeners.TryGetValue(eType, out listeners))
        {
            listeners = new List<EventDelegate>();
            mListeners.Add(eType, listeners);
        }
        if (listeners.Contains(dlg))
        {
            return false;
        }
        listeners.Add(dlg);
        return true;
    }

    public bool UnRegisterEventListener(NssEventType eType, EventDelegate dlg)
    {
        List<EventDelegate> listeners;
        if (dlg != null && mListeners.TryGetValue(eType, out listeners))
        {
            return listeners.Remove(dlg);
        }
        return false;
    }
}
