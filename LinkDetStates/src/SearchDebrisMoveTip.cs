/*
 * Plays a short scripted move of the debris-search robot, using a sequence picked at random from
 * the MoveTips list set in the inspector. Init is a coroutine. For each type it spawns an effect,
 * hides or animates the robot and the debris and waits FirstTime. It then calls the scene's
 * ForcmSyncRobotPos, shows the robot, the debris and PublicTans again and waits SecondTime.
 * Afterwards the component destroys its own GameObject and notifies MenuFireSeedObtain through
 * OnRobotMoveEnd. With no scene or no robot the sequence is skipped, but the menu is still
 * notified.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 残骸移动表演
/// </summary>
public class SearchDebrisMoveTip : MonoBehaviour {

    /// <summary>
    /// The kinds of move sequence; each MovTipInfo names one, and the switch in Init gives each its
    /// own steps and timing.
    /// </summary>
    public enum ENUM_SDMT_TYPE
    {
        ENUM_SDMT_TYPE_EXPLODE = 0,         // 爆炸
        ENUM_SDMT_TYPE_DEVIATION,           // 偏离
        ENUM_SDMT_TYPE_BLACK_HOLD,          // 黑洞
        ENUM_SDMT_TYPE_ROCK,                // 陨石
        ENUM_SDMT_TYPE_ALIEN,               // 外星人
        ENUM_SDMT_TYPE_GAS,                 // 气泡
    }

    /// <summary>
    /// One sequence set in the inspector. First is the effect prefab spawned at the start and is
    /// not used by GAS or DEVIATION. Second is the debris object that is hidden and shown again.
    /// Third is an extra effect used only by ROCK. The three times are waits in seconds.
    /// </summary>
    [System.Serializable]
    public class MovTipInfo
    {
        public ENUM_SDMT_TYPE Type;
        public GameObject First;
        public GameObject Second;
        public GameObject Third;
        public float FirstTime = 1.0f;
        public float SecondTime = 1.0f;
        public float ThirdTime = 1.0f;
    }

    public Transform MoveTipRoot;
    /// <summary>
    /// Shown at the reveal step of every sequence type, together with the debris.
    /// </summary>
    public Transform PublicTans;
    public System.Collections.Generic.List<MovTipInfo> MoveTips = new System.Collections.Generic.List<MovTipInfo>();

    public IEnumerator Init(FireSeedDebrisScene sceneInst)
    {
        // Unity's bool test on Robot rejects both null and a destroyed object, so the whole
        // sequence and the self-destroy need a live robot.
        if (sceneInst != null && sceneInst.Robot)
        {
            if (MoveTipRoot != null)
            {
                // MoveTipRoot is hidden before the sequence starts, and no step below shows it
                // again.
                ssUtil.SetObjActive(MoveTipRoot, false);
            }

            // 获取随机类型
            if (MoveTips.Count > 0)
            {
                // Random.Range with int arguments leaves out the maximum, so four entries give an
                // index from 0 to 3.
                int nRandValue = UnityEngine.Random.Range(0, MoveTips.Count);
                MovTipInfo Info = MoveTips[nRandValue];
                if (Info != null)
                {
                    // A null entry, or a type with no case, goes straight to the self-destroy
                    // below without any wait.
                    switch (Info.Type)
                    {
                        case ENUM_SDMT_TYPE.ENUM_SDMT_TYPE_EXPLODE:
                            {
                                if (sceneInst != null && Info.First != null)
                                {
                                    // Explosion: the effect is placed at the robot's world
                                    // position while the robot and the debris stay hidden for
                                    // FirstTime.
                                    GameObject FirstInst = GameObject.Instantiate(Info.First) as GameObject;
                                    if (FirstInst != null)
                                    {
                                        // 设置位置
                                        FirstInst.transform.position = sceneInst.Robot.transform.position;

                                        // 隐藏机器人
                                        ssUtil.SetObjActive(sceneInst.Robot, false);
                                        // 隐藏残骸
                                        ssUtil.SetObjActive(Info.Second, false);
                                        // WaitForSeconds counts scaled game time, so a time scale
                                        // of zero holds the sequence at this point.
                                        yield return new WaitForSeconds(Info.FirstTime);

                                        // 强制校准
                                        sceneInst.ForcmSyncRobotPos();

                                        // 销毁爆炸特效
                                        GameObject.Destroy(FirstInst.gameObject);

                                        // 显示机器人
                                        ssUtil.SetObjActive(sceneInst.Robot, true);
                                        // The reveal comes after the scene's ForcmSyncRobotPos
                                        // call, so whatever that call sets is in place before the
                                        // robot is seen again.
                                        PlayRobotShowAnim(sceneInst);

                                        // 显示残骸
                                        ssUtil.SetObjActive(Info.Second, true);
                                        ssUtil.SetObjActive(PublicTans, true);

                                        // SecondTime is the hold after the reveal, before the
                                        // self-destroy and the menu notice.
                                        yield return new WaitForSeconds(Info.SecondTime);
                                    }
                                }
                            }
                            break;
                        // The gas bubble spawns no First effect. The robot is deactivated and the
                        // hide clip is requested, and the debris is not hidden first but is shown
                        // at the end.
                        case ENUM_SDMT_TYPE.ENUM_SDMT_TYPE_GAS:
                            {
                                // 隐藏机器人
                                ssUtil.SetObjActive(sceneInst.Robot, false);
                                PlayRobotHideAnim(sceneInst);
                                yield return new WaitForSeconds(Info.FirstTime);

                                // 强制校准
                                sceneInst.ForcmSyncRobotPos();

                                // 显示机器人
                                ssUtil.SetObjActive(sceneInst.Robot, true);
                                PlayRobotShowAnim(sceneInst);

                                // 显示残骸
                                ssUtil.SetObjActive(Info.Second, true);
                                ssUtil.SetObjActive(PublicTans, true);

                                yield return new WaitForSeconds(Info.SecondTime);
                            }
                            break;
                        // Deviation spawns no effect and keeps the robot active; it only plays
                        // FireRobotDeviation when RobotAnim has that clip.
                        case ENUM_SDMT_TYPE.ENUM_SDMT_TYPE_DEVIATION:
                            {
                                // 隐藏机器人
                                if (sceneInst.RobotAnim && sceneInst.RobotAnim["FireRobotDeviation"] != null)
                                {
                                    sceneInst.RobotAnim.Play("FireRobotDeviation");
                                }
                                // 隐藏残骸
                                ssUtil.SetObjActive(Info.Second, false);
                                yield return new WaitForSeconds(Info.FirstTime);

                                // 强制校准
                                sceneInst.ForcmSyncRobotPos();

                                // 显示残骸
                                ssUtil.SetObjActive(PublicTans, true);
                                ssUtil.SetObjActive(Info.Second, true);

                                // 显示机器人
                                PlayRobotShowAnim(sceneInst);

                                // Sets the RobotAnim transform to unit scale and no local rotation
                                // after the reveal, clearing any scale or rotation left from the
                                // deviation phase.
                                if (sceneInst.RobotAnim)
                                {
                                    sceneInst.RobotAnim.transform.localScale = Vector3.one;
                                    sceneInst.RobotAnim.transform.localRotation = Quaternion.identity;
                                }
                                yield return new WaitForSeconds(Info.SecondTime);
                            }
                            break;
                        // Black hole: the effect is parented to this tip object through
                        // Attach2Parent instead of being placed at the robot, and the robot plays
                        // its hide clip instead of being deactivated.
                        case ENUM_SDMT_TYPE.ENUM_SDMT_TYPE_BLACK_HOLD:
                            {
                                if (sceneInst != null && Info.First != null)
                                {
                                    GameObject FirstInst = GameObject.Instantiate(Info.First) as GameObject;
                                    if (FirstInst != null)
                                    {
                                        // 设置位置并摆正
                                        ssUtil.Attach2Parent(FirstInst.transform, transform);

                                        // 隐藏机器人
                                        PlayRobotHideAnim(sceneInst);

                                        // 隐藏残骸
                                        ssUtil.SetObjActive(Info.Second, false);
                                        yield return new WaitForSeconds(Info.FirstTime);

                                        // Here the effect is removed before the sync and reveal;
                                        // EXPLODE destroys its effect only after the sync.
                                        GameObject.Destroy(FirstInst);

                                        // 强制校准
                                        sceneInst.ForcmSyncRobotPos();

                                        // 显示机器人
                                        PlayRobotShowAnim(sceneInst);

                                        // 显示残骸
                                        ssUtil.SetObjActive(Info.Second, true);
                                        ssUtil.SetObjActive(PublicTans, true);

                                        yield return new WaitForSeconds(Info.SecondTime);
                                    }
                                }
                            }
                            break;
                        // Meteor runs in three phases. First is parented to the scene and the
                        // debris is hidden for FirstTime. Third is then spawned at the robot while
                        // the robot is deactivated, and both effects stay until ThirdTime ends.
                        case ENUM_SDMT_TYPE.ENUM_SDMT_TYPE_ROCK:
                            {
                                if (sceneInst != null && Info.First != null)
                                {
                                    GameObject FirstInst = GameObject.Instantiate(Info.First) as GameObject;
                                    if (FirstInst != null)
                                    {
                                        // 设置位置并摆正
                                        ssUtil.Attach2Parent(FirstInst.transform, sceneInst.transform);

                                        // 隐藏残骸
                                        ssUtil.SetObjActive(Info.Second, false);
                                        yield return new WaitForSeconds(Info.FirstTime);

                                        if (Info.Third != null)
                                        {
                                            GameObject ThirdInst = GameObject.Instantiate(Info.Third) as GameObject;
                                            if (ThirdInst != null)
                                            {
                                                // 设置位置
                                                ThirdInst.transform.position = sceneInst.Robot.transform.position;

                                                // 隐藏机器人
                                                ssUtil.SetObjActive(sceneInst.Robot, false);
                                                // ThirdTime is the wait between spawning the Third
                                                // effect and the reveal; both effect instances are
                                                // destroyed right after it.
                                                yield return new WaitForSeconds(Info.ThirdTime);

                                                GameObject.Destroy(FirstInst);
                                                GameObject.Destroy(ThirdInst);

                                                // 强制校准
                                                sceneInst.ForcmSyncRobotPos();

                                                // 显示机器人
                                                ssUtil.SetObjActive(sceneInst.Robot, true);
                                                PlayRobotShowAnim(sceneInst);

                                                // 显示残骸
                                                ssUtil.SetObjActive(Info.Second, true);
                                                ssUtil.SetObjActive(PublicTans, true);

                                                yield return new WaitForSeconds(Info.SecondTime);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // Alien runs the same steps as BLACK_HOLD: the effect is parented to this
                        // object, the hide clip plays, and the effect is destroyed before the
                        // sync.
                        case ENUM_SDMT_TYPE.ENUM_SDMT_TYPE_ALIEN:
                            {
                                if (sceneInst != null && Info.First != null)
                                {
                                    GameObject FirstInst = GameObject.Instantiate(Info.First) as GameObject;
                                    if (FirstInst != null)
                                    {
                                        // 设置位置并摆正
                                        ssUtil.Attach2Parent(FirstInst.transform, transform);

                                        // 隐藏机器人
                                        PlayRobotHideAnim(sceneInst);

                                        // 隐藏残骸
                                        ssUtil.SetObjActive(Info.Second, false);
                                        yield return new WaitForSeconds(Info.FirstTime);

                                        GameObject.Destroy(FirstInst);

                                        // 强制校准
                                        sceneInst.ForcmSyncRobotPos();

                                        // 显示机器人
                                        PlayRobotShowAnim(sceneInst);

                                        // 显示残骸
                                        ssUtil.SetObjActive(Info.Second, true);
                                        ssUtil.SetObjActive(PublicTans, true);

                                        yield return new WaitForSeconds(Info.SecondTime);
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // kill yourself
            GameObject.Destroy(gameObject);
        }

        // Destroy is deferred to the end of the frame, so this notice still runs in the same step.
        // It is also reached when the scene or robot check at the top failed.
        if (MenuComponent<MenuFireSeedObtain>.Instance)
        {
            MenuComponent<MenuFireSeedObtain>.Instance.OnRobotMoveEnd();
        }
        // The last yield; resuming after it simply ends the coroutine.
        yield return null;
    }

    /// <summary>
    /// Indexing an Animation by a name it lacks returns null, so the show clip plays only when
    /// RobotAnim exists and holds FireRobotShow.
    /// </summary>
    void PlayRobotShowAnim(FireSeedDebrisScene sceneInst)
    {
        if (sceneInst.RobotAnim && sceneInst.RobotAnim["FireRobotShow"] != null)
        {
            sceneInst.RobotAnim.Play("FireRobotShow");
        }
    }

    /// <summary>
    /// Same guard as the show helper, for the FireRobotHide clip.
    /// </summary>
    void PlayRobotHideAnim(FireSeedDebrisScene sceneInst)
    {
        if (sceneInst.RobotAnim && sceneInst.RobotAnim["FireRobotHide"] != null)
        {
            sceneInst.RobotAnim.Play("FireRobotHide");
        }
    }
}
