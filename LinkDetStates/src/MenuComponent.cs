/*
 * Base for singleton menu screens loaded lazily from a resource path. Create on MenuComponent<T>
 * records the parent, camera, container and path for T and registers its creator and releaser
 * under the type's name, so CreateInstanceByName and DestroyInstanceByName can drive menus by
 * string. The first Instance access instantiates the prefab, parents it, wires its UIAnchors to
 * the camera, and leaves the object inactive and the component disabled; Visable(true) then
 * activates it and calls RebuildWidget, with hook methods around the change. Instances are held
 * through ssWeakRef, and whenever IsValid is false the next Instance access builds a new one.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class MenuComponentBase : MonoBehaviour
{

    public delegate void CreateInstanceDelegate();
    public delegate bool DestroyInstanceDelegate();
    /// <summary>
    /// Keyed by typeof(T).ToString(); a later Create for the same type replaces its entries.
    /// </summary>
    protected static Dictionary<string, CreateInstanceDelegate> CreateInstanceTable = new Dictionary<string, CreateInstanceDelegate>(); 
    protected static Dictionary<string, DestroyInstanceDelegate> DestroyInstanceTable = new Dictionary<string, DestroyInstanceDelegate>();
        
    public static void CreateInstanceByName(string name)
    {
        // Unknown names are ignored, and DestroyInstanceByName returns false for them.
        if (CreateInstanceTable.ContainsKey(name))
            CreateInstanceTable[name]();
    }

    public static bool DestroyInstanceByName(string name)
    {
        if(DestroyInstanceTable.ContainsKey(name))
            return DestroyInstanceTable[name]();
        return false;
    }
    
    public abstract void RebuildWidget();

    /// <summary>
    /// Hooks fire only on a real change, judged by the enabled flag: BeforeVisible, RebuildWidget
    /// and AfterVisible when turning on from disabled, AfterInvisible when turning off from
    /// enabled. RebuildWidget runs on every enable, even when already visible.
    /// </summary>
    public void Visable(bool enable)
    {
        bool calledAfterVisible = false;
        bool calledAfterInvisible = false;
        bool calledBeforeVisible = false;

        if (!enable)
        {
            if (enabled)
                calledAfterInvisible = true;
        }
        else
        {
            if (!enabled)
            {
                calledBeforeVisible = true;
                calledAfterVisible = true;
            }
        }

        // The object is activated and enabled set before any hook, so BeforeVisible already runs
        // on an active object.
        gameObject.SetActiveRecursively(enable);
        enabled = enable;

        if(calledBeforeVisible)
            BeforeVisible();

        if (enable)
        {
            RebuildWidget();
        }

        if(calledAfterVisible)            
            AfterVisible();
        
        if(calledAfterInvisible)
            AfterInvisible();
    }

    protected virtual void AfterVisible() { }
    protected virtual void AfterInvisible() { }
    protected virtual void BeforeVisible() { }
    protected virtual void OnRelease() { }



    /// <summary>
    /// One origin shared by all menus; MenuGo_OnBack resets it to HOME after use, so a second back
    /// without a new MenuGo_SetFrom goes HOME.
    /// </summary>
    static ViewGarage.UIState menuGo_FromState = ViewGarage.UIState.HOME;
    public static void MenuGo_SetFrom(ViewGarage.UIState state)
    {
        menuGo_FromState = state;
    }

    public void MenuGo_OnBack()
    {
        ViewGarage.Instance.SetUIState(menuGo_FromState);
        menuGo_FromState = ViewGarage.UIState.HOME;
    }


}

public abstract class MenuComponent<T> : MenuComponentBase
    where T : MenuComponent<T>
{
    /// <summary>
    /// Static fields of a generic class exist once per closed type, so each menu class keeps its
    /// own instance and settings.
    /// </summary>
    protected static ssWeakRef<T> mInstance = new ssWeakRef<T>(null);

    static ssWeakRef<GameObject> mParent = new ssWeakRef<GameObject>(null);
    static ssWeakRef<Camera> mCamera = new ssWeakRef<Camera>(null);
    static ssWeakRef<MonoBehaviour> mContainer = new ssWeakRef<MonoBehaviour>(null);
    static string mResPath;

    public static bool HasInstance
    {
        get
        {
            return mInstance.IsValid;
        }
    }

    public static T Instance
    {
        get
        {
            // Reading Instance creates the menu when none exists; HasInstance checks without
            // creating.
            if (!mInstance.IsValid)
                CreateInstance();

            return mInstance.Target;
        }
    }

    public static bool IsEnabled
    {
        get
        {
            // HasInstance is checked first so IsEnabled never creates the menu.
            return HasInstance && Instance.enabled;
        }
    }
    
    public static T Create(MonoBehaviour container, GameObject parent, Camera camera, string resPath, bool bCreateInstance = false)
    {
        // Only overwrites settings; a menu already created keeps its current parent.
        mParent.Target = parent;
        mCamera.Target = camera;
        mContainer.Target = container;
        mResPath = resPath;

        //add to table
        CreateInstanceTable[typeof(T).ToString()] = CreateInstance;
        DestroyInstanceTable[typeof(T).ToString()] = ReleaseObject;

        // Without bCreateInstance nothing is instantiated and null is returned; the menu appears
        // on first Instance access.
        if (bCreateInstance)
            return Instance;

        return null;
    }
    static GameObject Parent
    {
        get
        {
            if (mParent.IsValid)
                return mParent.Target;

            string errLocStr = ssUtil.GetErrorLocation(0);
            ssLogger.LogError(errLocStr + "\n********************************************************************** Parent is null: " + typeof(T).ToString());
            return null;
        }
    }

    static Camera UICamera
    {
        get
        {
            if (mCamera.IsValid)
                return mCamera.Target;

            string errLocStr = ssUtil.GetErrorLocation(0);
            ssLogger.LogError(errLocStr + "\n********************************************************************** UICamera is null: " + typeof(T).ToString());
            return null;
        }
    }

    static IMenuComponentContainer Container
    {
        get
        {
            if (mContainer.IsValid)
                return mContainer.Target as IMenuComponentContainer;
            return null;
        }
    }

    public static bool ReleaseObject()
    {
        if (HasInstance)
        {
            // OnRelease runs before the destroy; mInstance is cleared at once while Destroy
            // completes at the end of the frame.
            Instance.OnRelease();

            ssLogger.LogWarning("release " + Instance.gameObject);

            if (Instance.gameObject)
                GameObject.Destroy(Instance.gameObject);

            mInstance.Target = null;

            return true;
        }
        else
            return false;
    }


    public static void Refresh()
    {
        if (HasInstance)
        {
            // Rebuilds only an existing, active menu and never creates one.
            if (Instance.gameObject.active)
            {
                Instance.RebuildWidget();
            }
        }
    }


    static void CreateInstance()
    {
        // Any existing instance is released before a new one is made.
        ReleaseObject();

        ssLogger.Log(mResPath);
        GameObject obj = GameObject.Instantiate(Resources.Load(mResPath)) as GameObject;

        // Anchors are collected while the object is still active, since GetComponentsInChildren
        // skips inactive children by default; the object is then deactivated and only the anchor
        // objects re-activated with the UI camera.
        UIAnchor[] anchors = obj.GetComponentsInChildren<UIAnchor>();

        if (Parent != null)
        {
            obj.transform.parent = Parent.transform;
            obj.transform.localPosition = new Vector3(0f, 0f, 0f);
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }

        obj.SetActiveRecursively(false);
        for (int i = 0; i < anchors.Length; i++)
        {
            anchors[i].uiCamera = UICamera;
            anchors[i].gameObject.active = true;
        }

        T com = obj.GetComponent<T>();
        mInstance.Target = com;

        IMenuComponentContainer container = Container;
        if (container != null)
            container.SetMenuComponent<T>(com);

        // Disabled so the first Visable(true) counts as a change and runs BeforeVisible and
        // AfterVisible.
        com.enabled = false;
    }

}
