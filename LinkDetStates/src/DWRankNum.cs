/*
 * Billboard for a rank number. Each unpaused frame it turns toward the current active camera and
 * then clears its local pitch. It also tints its material through a shader switch for team colour.
 */
using UnityEngine;

public class DWRankNum : MonoBehaviour
{    
    private ICameraMgr _mCameraMgr = null;
    private Transform _mTransform = null;
    private Material NumMaterial;

    private ICameraMgr mCameraMgr
    {
        get
        {
            if (_mCameraMgr == null && GamePub.GetInstance() != null)
            {
                _mCameraMgr = GamePub.GetInstance().GetModule<ICameraMgr>();
            }
            return _mCameraMgr;
        }
    }

    private Transform mTransform
    {
        get
        {
            if (_mTransform == null)
            {
                _mTransform = transform;
            }
            return _mTransform;
        }
    }

    private GameObject CamObj
    {
        get
        {
            if (( mCameraMgr != null ))
            {
                return mCameraMgr.GetCurActiveCamera();
            }
            return null;
        }
    }

    private void Awake()
    {
        MeshRenderer meshRender = gameObject.GetComponentInChildren<MeshRenderer>();
        if (meshRender)
        {
            // Reading renderer.material gives this renderer its own material instance, so
            // SetRankColor changes only this number.
            NumMaterial = meshRender.material;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ssGame.Paused || CamObj == null || mTransform == null)
        {
            return;
        }

        mTransform.LookAt(CamObj.transform);

        Vector3 euler = mTransform.localEulerAngles;
        euler.x = 0;
        mTransform.localEulerAngles = euler;
    }

    public void SetRankColor(bool bMyTeam)
    {
        if( NumMaterial )
        {
            // Shader property _Switch is 1 for the local team and 0 for others.
            NumMaterial.SetFloat("_Switch", (bMyTeam ? 1 : 0));
        }

    }
}
