/*
 * 挂载开始动画预设（Lobby_Dashboard）最后一帧
 */
using UnityEngine;

/// <summary>
/// With no members, attaching it adds no behaviour of its own.
/// </summary>
public class StartAnimEnd : MonoBehaviour
{
}
