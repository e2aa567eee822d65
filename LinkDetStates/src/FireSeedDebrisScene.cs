using System;
using UnityEngine;

/// <summary>
/// The 3D map of the fragment search (MenuFireSeedObtain): one spot per search place, the robot
/// standing on the current place, and the camera the UI labels are projected through. When a
/// search moves the robot forward it walks to the new place and the menu is told at the end.
/// </summary>
public class FireSeedDebrisScene : MonoBehaviour
{
    [Serializable]
    public class PlaceInfo
    {
        /// <summary>
        /// Where the robot stands at this place.
        /// </summary>
        public Transform RobotPos;
    }

    /// <summary>
    /// Place 1 is PlaceInfos[0].
    /// </summary>
    public PlaceInfo[] PlaceInfos = new PlaceInfo[0];
    public Camera RenderCamera;
    public GameObject Robot;
    public Animation RobotAnim;
    public float RobotMoveSpeed = 10.0f;
    public string RobotMoveAnimName = "FireRobotMove";
    public string RobotIdleAnimName = "FireRobotIdle";

    private bool m_RobotMoving = false;
    private Vector3 m_MoveTarget;

    public bool RobotMoving
    {
        get { return m_RobotMoving; }
    }

    /// <summary>
    /// Shows the scene in place of the garage car, with the robot on the current place.
    /// </summary>
    public void Init()
    {
        if (Garage.Instance != null)
        {
            Garage.Instance.HideCar();
        }
        m_RobotMoving = false;
        ForcmSyncRobotPos();
    }

    private PlaceInfo GetCurrentPlace()
    {
        Protocol.FireComInfo info = ssFireSeedData.GetFireComInfo();
        if (info == null || PlaceInfos == null)
        {
            return null;
        }
        int index = info.bCurPlaceID - 1;
        if (index < 0 || index >= PlaceInfos.Length)
        {
            return null;
        }
        return PlaceInfos[index];
    }

    /// <summary>
    /// Puts the robot on the current place at once.
    /// </summary>
    public void ForcmSyncRobotPos()
    {
        m_RobotMoving = false;
        PlaceInfo place = GetCurrentPlace();
        if (Robot != null && place != null && place.RobotPos != null)
        {
            Robot.transform.position = place.RobotPos.position;
            Robot.transform.rotation = place.RobotPos.rotation;
        }
        PlayRobotAnim(RobotIdleAnimName);
    }

    /// <summary>
    /// Makes the robot walk to the current place; MenuFireSeedObtain.OnRobotMoveEnd follows.
    /// </summary>
    public void TriggerRobotMove()
    {
        PlaceInfo place = GetCurrentPlace();
        if (Robot == null || place == null || place.RobotPos == null)
        {
            ForcmSyncRobotPos();
            NotifyMoveEnd();
            return;
        }
        m_MoveTarget = place.RobotPos.position;
        Vector3 dir = m_MoveTarget - Robot.transform.position;
        dir.y = 0f;
        if (dir.sqrMagnitude > 0.0001f)
        {
            Robot.transform.rotation = Quaternion.LookRotation(dir);
        }
        m_RobotMoving = true;
        PlayRobotAnim(RobotMoveAnimName);
    }

    void Update()
    {
        if (!m_RobotMoving || Robot == null)
        {
            return;
        }
        Vector3 pos = Robot.transform.position;
        Vector3 next = Vector3.MoveTowards(pos, m_MoveTarget, RobotMoveSpeed * Time.deltaTime);
        Robot.transform.position = next;
        if ((next - m_MoveTarget).sqrMagnitude < 0.0001f)
        {
            ForcmSyncRobotPos();
            NotifyMoveEnd();
        }
    }

    private void NotifyMoveEnd()
    {
        if (MenuComponent<MenuFireSeedObtain>.Instance)
        {
            MenuComponent<MenuFireSeedObtain>.Instance.OnRobotMoveEnd();
        }
    }

    private void PlayRobotAnim(string animName)
    {
        if (RobotAnim != null && !string.IsNullOrEmpty(animName) && RobotAnim[animName] != null)
        {
            RobotAnim.CrossFade(animName, 0.2f);
        }
    }
}
