/*
 * Keeps camObj behind and above kartObj, swinging its trailing offset toward the kart's heading
 * over time and aiming at a point just above the kart. m_iUpdateMethod picks whether Update or
 * LateUpdate runs the step; it is fixed at 2, so LateUpdate does.
 */
using UnityEngine;


public class NssFollowObjCam : MonoBehaviour
{
    public GameObject kartObj;
    public Camera camObj;
    private int m_iUpdateMethod = 2;
    public float m_fback = -1.5f;
    public float m_fUp = 0.6f;
    public float m_fLookUp = 1;

    private Vector3 m_curCarF = Vector3.forward;

    void Update()
    {
        if (m_iUpdateMethod == 1)
        {
            UpdateEx();
        }
    }

    void LateUpdate()
    {
        if (m_iUpdateMethod == 2)
        {
            UpdateEx();
        }
    }

    public void UpdateEx()
    {
        Vector3 wsHeveyDir = kartObj.transform.rotation * Vector3.forward;
        Vector3 wsUpDir = kartObj.transform.rotation * Vector3.up;
        // Slerp also blends vector length, so the offset eases from one unit ahead of the kart
        // toward m_fback behind it; at 50 fps each frame covers 0.04 of the remaining gap.
        m_curCarF = Vector3.Slerp(m_curCarF, wsHeveyDir * m_fback, 2 * Time.deltaTime);

        camObj.transform.position = kartObj.transform.position + m_curCarF + wsUpDir * m_fUp;
        camObj.transform.rotation = Quaternion.LookRotation(kartObj.transform.position + wsUpDir * m_fLookUp - camObj.transform.position, wsUpDir);
    }
}
