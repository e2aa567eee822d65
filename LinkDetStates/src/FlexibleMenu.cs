/*
 * Generic base for menus shown one at a time: each subclass T keeps its own static current
 * instance, because static fields differ per constructed generic type. Create destroys any
 * previous instance, instantiates the prefab, parents it under a camera with the given local
 * transform, then calls Initialize; Close runs BeforeClose and then releases the instance.
 */
using UnityEngine;

public abstract class FlexibleMenu<T> : MonoBehaviour where T : FlexibleMenu<T> 
{
    #region static instance

    static T current;
    public static T Instance
    {
        get
        {
            return current;
        }
    }

    public static T Create(
        GameObject original,
        GameObject camera,
        Vector3 scale,
        Vector3 position,
        Quaternion rotation)
    {
        // destory prev instance
        ReleaseObject();

        // create
        GameObject go = Instantiate(original) as GameObject;
        // Falls back to the UI camera; if that is also null, the copy stays unparented and the
        // passed scale, position and rotation are not applied.
        if(null == camera)
        {
            // set to gui camera
            camera = ssGame.UICamera.gameObject;
        }

        // setup
        if (null != camera)
        {
            go.transform.parent = camera.transform;
            go.transform.localPosition = position;
            go.transform.localRotation = rotation;
            go.transform.localScale = scale;
        }

        current = go.GetComponent<T>();
        current.Initialize();

        return current;
    }
    public abstract void Initialize();

    public virtual void BeforeClose() { }


    static public T Create(
        string resourcePath,
        GameObject camera,
        Vector3 scale,
        Vector3 position,
        Quaternion rotation)
    {
        return Create(Resources.Load(resourcePath) as GameObject, camera, scale, position, rotation);
    }

    public static bool IsShow
    {
        get
        {
            if (null == current)
                return false;

            return NGUITools.GetActive(current.gameObject);
        }
    }
    public static void ReleaseObject(int delay = 0)
    {
        if (null != current)
        {
            GameObject.Destroy(current.gameObject, delay);
            // Cleared at once even when a delay is given, so IsShow reports false and Create can
            // proceed before the object is gone.
            current = null;
        }
    }
    #endregion

    public void Close()
    {
        BeforeClose();
        ReleaseObject();
    }

}
