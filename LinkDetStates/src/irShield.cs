/*
 * Plays appear, move and disappear animations on a set of Animation nodes and reports how long
 * they take. PlayStartAnim is the only method that fills animStateDict, so it must run first;
 * before that, PlayMoveAnim and PlayDieAnim return 0 and GetDieAnimLength returns -1. Each public
 * method returns the longest clip length across all nodes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 护盾动画。三个动画，分别为：出现、移动、消失
/// </summary>
public class irShield : MonoBehaviour
{
    /// <summary>
    /// Values double as clip indices in each cached state list; EAS_Count is the clip count a node
    /// needs.
    /// </summary>
    private enum PlayAnimationState
    {
        EAS_Start,
        EAS_Move,
        EAS_Die,
        EAS_Count
    }
    public Animation[] animNodeList;
    /// <summary>
    /// Per-node clip lists in enumeration order, indexed by PlayAnimationState.
    /// </summary>
    private Dictionary<Animation, List<AnimationState>> animStateDict = new Dictionary<Animation, List<AnimationState>>();

    /// <summary>
    /// 播放出现动画。
    /// </summary>
    /// <returns>返回动画播放的时间长度，1代表1秒。</returns>
    public float PlayStartAnim()
    {
        float animLength = 0f;
        if (animNodeList != null)
        {
            foreach (Animation theAnimationNode in animNodeList)
            {
                // Nodes that are missing or do not have exactly three clips are skipped and never
                // cached.
                if (theAnimationNode && theAnimationNode.GetClipCount() == (int)PlayAnimationState.EAS_Count)
                {
                    // The list is built once per node; later calls reuse it.
                    if (!animStateDict.ContainsKey(theAnimationNode))
                    {
                        List<AnimationState> temp = new List<AnimationState>();
                        foreach (AnimationState state in theAnimationNode)
                        {
                            if (state)
                            {
                                temp.Add(state);
                            }
                        }
                        animStateDict.Add(theAnimationNode, temp);
                    }
                    //播放动画
                    animLength = Mathf.Max(animLength, PlayAnim(theAnimationNode, PlayAnimationState.EAS_Start));
                }
            }
        }
        return animLength;
    }

    /// <summary>
    /// 播放移动动画。
    /// </summary>
    /// <returns>返回动画播放的时间长度，1代表1秒。</returns>
    public float PlayMoveAnim()
    {
        float animLength = 0f;
        if (animNodeList != null)
        {
            foreach (Animation theAnimationNode in animNodeList)
            {
                animLength = Mathf.Max(PlayAnim(theAnimationNode, PlayAnimationState.EAS_Move), animLength);
            }
        }
        return animLength;
    }

    /// <summary>
    /// 播放消失动画。
    /// </summary>
    /// <returns>返回动画播放的时间长度，1代表1秒。</returns>
    public float PlayDieAnim()
    {
        float animLength = 0f;
        if (animNodeList != null)
        {
            foreach (Animation theAnimationNode in animNodeList)
            {
                animLength =  Mathf.Max(PlayAnim(theAnimationNode, PlayAnimationState.EAS_Die), animLength);
            }
        }
        return animLength;
    }

    /// <summary>
    /// 获取消失动画的播放时间长度。
    /// </summary>
    /// <returns>返回动画播放的时间长度，1代表1秒。</returns>
    public float GetDieAnimLength()
    {
        // Starts at -1 so the result stays -1 when no node has a cached die clip.
        float animLength = -1f;
        if (animNodeList != null)
        {
            foreach (Animation theAnimationNode in animNodeList)
            {
                animLength = Mathf.Max(GetDieAnimLength(theAnimationNode), animLength);
            }
        }
        return animLength;
    }

    //获取死亡动画播放时间长度
    private float GetDieAnimLength(Animation _animNode)
    {
        List<AnimationState> temp = null;
        if (animStateDict.TryGetValue(_animNode, out temp) && temp != null && temp.Count > (int)PlayAnimationState.EAS_Die)
        {
            return temp[(int)PlayAnimationState.EAS_Die].length;
        }
        return -1f;
    }

    //播放动画
    private float PlayAnim(Animation _animNode, PlayAnimationState _state)
    {
        List<AnimationState> temp = null;
        // The Count check covers lists shortened by skipped null states, returning 0 instead of
        // indexing past the end.
        if (animStateDict.TryGetValue(_animNode, out temp) && temp != null && temp.Count > (int)_state)
        {
            // StopAll stops the node's other clips, so each node shows one state at a time.
            _animNode.Play(temp[(int)_state].name, PlayMode.StopAll);
            return temp[(int)_state].length;
        }
        return 0f;
    }
}
