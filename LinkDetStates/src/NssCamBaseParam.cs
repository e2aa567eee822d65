/*
 * Inspector data component naming a camera by ID, the kind of camera it is, and the GameObject
 * holding its controller; it has no logic.
 */
using UnityEngine;


public class NssCamBaseParam : MonoBehaviour
{
    public enum CameraBaseType
    {
        None,
        NssFollowVehicleCamera,
        CameraPathAnimator,
    }

    public int mCameraID;
    public CameraBaseType mCameraType;
    public GameObject mCamraController;

    public NssCamBaseParam()
    {
        mCameraID = 0;
        mCameraType = CameraBaseType.None;
        mCamraController = null;
    }
}
