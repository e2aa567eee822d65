/*
 * Drives a chassis on a flat plane from integer throttle and steering passed to Calc each frame.
 * Calc builds a forward speed plus a decaying bounce velocity and sweeps a detector body along it;
 * a hit on the bounce collider reflects the speed at half strength and adds a decaying turn rate.
 * The step is then clipped against a second obstacle and applied at a fixed height, and yaw is
 * rebuilt from an accumulated angle.
 */
using UnityEngine;

public class ChasisCalc : MonoBehaviour
{

    #region	variable

    private Vector3 m_colSpeed = Vector3.zero;
    public float m_fRotSpeedFac = 200.0f;

    public float m_fRotSpeed = 180.0f;
    public float m_fMoveSpeeds = 70.0f;
    public GameObject m_chassis;
    public Transform hulanTrans;

    /// <summary>
    /// Forward speed along chassis forward, capped above by m_fMoveSpeeds; reverse input keeps
    /// lowering it with no floor.
    /// </summary>
    private float m_fLineSpeed;

    public Transform m_tranBounceCol;
    public GameObject m_BaseMoveCol;
    public GameObject m_objDet;

    private float m_fColRotSpeed;
    /// <summary>
    /// Accumulated yaw in degrees; the rotation is rebuilt from it each call, replacing any
    /// rotation set elsewhere.
    /// </summary>
    private float m_fTurnAngle;

    public float m_HoverHight;

    private int m_iLastLeft = 0;

    #endregion //variable

    #region	method

    #region private_method

    /// <summary>
    /// Returns dir*fDist, unless the sweep hits hulanTrans or a child; then the step ends 0.6 units
    /// out along the first matching hit's normal, measured from the rigidbody position.
    /// </summary>
    void _ColMove(GameObject objMove, GameObject baseMoveCol, Vector3 dir, float fDist, out Vector3 outDeltaMove)
    {
        Vector3 vOffset = Vector3.zero;
        RaycastHit[] hits;
        Transform tran = null;

        hits = baseMoveCol.rigidbody.SweepTestAll(dir, fDist);
        foreach (RaycastHit rch in hits)
        {
            tran = rch.transform;
            if (tran == hulanTrans || tran.IsChildOf(hulanTrans))
            {
                //有碰撞啊，修正
                float fSlow = 0.6f;
                Vector3 vNewPos = rch.point + rch.normal * fSlow;
                vOffset = vNewPos - baseMoveCol.rigidbody.position;

                outDeltaMove = vOffset;
                return;
            }
        }
        vOffset = dir * fDist;
        outDeltaMove = vOffset;
        return;

    }
    //计算线运动速度
    void _InputSpeed(int iInputUp, Vector3 carForWard, ref Vector3 vSpeed)
    {
        if (iInputUp > 0)
        {
            // Forward input jumps speed to at least 10, then adds 10 per second.
            if (m_fLineSpeed < 10.0f)
                m_fLineSpeed = 10.0f;
            m_fLineSpeed += 10.0f * Time.deltaTime;
        }
        else if (iInputUp < 0)
        {
            m_fLineSpeed -= 10.0f * Time.deltaTime;
        }
        else
        {
            // Without input, speed eases to zero by lerp factor 2*deltaTime; at 30 fps about 6.7%
            // is lost per frame.
            m_fLineSpeed = Mathf.Lerp(m_fLineSpeed, 0.0f, 2.0f * Time.deltaTime);
        }

        if (m_fLineSpeed > m_fMoveSpeeds)
            m_fLineSpeed = m_fMoveSpeeds;

        vSpeed = carForWard * m_fLineSpeed;
    }

    void _ClearInputSpeed()
    {
        m_fLineSpeed = 0.0f;
    }

    //计算获取位移的dir和d
    void _CalcMovePara(Vector3 vSpeed, ref float fDeltaMove, ref Vector3 moveDir)
    {
        Vector3 vOffset = vSpeed * Time.deltaTime;
        fDeltaMove = Vector3.Magnitude(vOffset);
        moveDir = Vector3.zero;

        if (fDeltaMove > 0.001)
        {
            moveDir = vOffset / fDeltaMove;
        }
    }

    /// <summary>
    /// Sets bCol plus point and normal from the first sweep hit belonging to m_tranBounceCol; point
    /// and normal are left unchanged when none matches.
    /// </summary>
    void _ColDet(ref bool bCol, ref Vector3 colPoint, ref Vector3 colNormal, GameObject objDet, Vector3 dir, float fDist)
    {
        bCol = false;

        RaycastHit[] hits;

        Transform tran = null;

        hits = objDet.rigidbody.SweepTestAll(dir, fDist);
	
	 	foreach (RaycastHit rch in hits)
        {
            tran = rch.transform;
            if (tran == m_tranBounceCol || tran.IsChildOf(m_tranBounceCol))
            {
                //有碰撞啊							
                bCol = true;
                colPoint = rch.point;
                colNormal = rch.normal;
                return;
            }
        }
        return;
    }

    #endregion //private_method

    #region public_method

    public void Calc(int iUp, int iLeft)
    {
        m_iLastLeft = iLeft;

        Quaternion currentRot = m_chassis.transform.rotation;
        Vector3 vLinearSpeed = Vector3.zero;
        Vector3 chassisForward = currentRot * Vector3.forward;

        Vector3 inputSpeed = Vector3.zero;

        //线运动速度计算
        _InputSpeed(iUp, chassisForward, ref inputSpeed);


        float fRotAngleD = 0.0f;

        if (iLeft > 0)
        {
            fRotAngleD = -1 * m_fRotSpeed;
        }
        else if (iLeft < 0)
        {
            fRotAngleD = 1 * m_fRotSpeed;
        }

        //delta pos for collid

        m_fColRotSpeed = Mathf.Lerp(m_fColRotSpeed, 0.0f, 5.0f * Time.deltaTime);
        m_colSpeed = Vector3.Lerp(m_colSpeed, Vector3.zero, 2.0f * Time.deltaTime);


        Vector3 speed = inputSpeed + m_colSpeed;

        float fDeltaMove = 0.0f;
        Vector3 moveDir = Vector3.zero;

        _CalcMovePara(speed, ref fDeltaMove, ref moveDir);

        bool bCol = false;

        Vector3 outPos = Vector3.zero;
        Vector3 outNormal = Vector3.zero;
        _ColDet(ref bCol, ref outPos, ref outNormal, m_objDet, moveDir, fDeltaMove);//检测指定方向上十字架是否碰撞到障碍物，发生碰撞的话，输出最近一个碰撞点和法线

        if (bCol)
        {
            //处理
            float dot = Vector3.Dot(chassisForward, outNormal);
            // The turn rate grows with how head-on the hit is: |dot| of 1 gives m_fRotSpeedFac
            // degrees per second, a glancing hit near zero; the cross product's y sign picks the
            // direction.
            float jjAngle = Mathf.Abs(dot) * m_fRotSpeedFac;

            Vector3 dirCross = Vector3.Cross(chassisForward, outNormal);
            m_fColRotSpeed = dirCross.y > 0.0f ? jjAngle : jjAngle * -1;

            // Half-strength reflection replaces all motion: 40 straight into a wall returns 20
            // away from it, and throttle speed restarts from zero.
            m_colSpeed = Vector3.Reflect(speed, outNormal);
            m_colSpeed = m_colSpeed * 0.5f;
            _ClearInputSpeed();
            speed = m_colSpeed;

            _CalcMovePara(speed, ref fDeltaMove, ref moveDir);
        }
        Vector3 deltaMove = moveDir * fDeltaMove;//位移变化量
        _ColMove(m_chassis, m_BaseMoveCol, moveDir, fDeltaMove, out deltaMove);
        m_chassis.transform.position += deltaMove;


        //方向计算
        Quaternion rotation = Quaternion.identity;

        float fRotAngle = fRotAngleD + m_fColRotSpeed;
        m_fTurnAngle += fRotAngle * Time.deltaTime;
        rotation = Quaternion.Euler(0.0f, m_fTurnAngle, 0.0f);

        Vector3 vPos = m_chassis.transform.position;
        // Height is forced after moving, so vertical parts of the reflected or clipped step never
        // accumulate.
        vPos.y = m_HoverHight;
        m_chassis.transform.position = vPos;
        m_chassis.transform.rotation = rotation;

    }

    #endregion //public_method

    #endregion //method
}
