// Stand-in for Behavior Designer: the component that owns a tree of tasks on a game object.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class Behavior : MonoBehaviour
    {
    }

    public class BehaviorTree : Behavior
    {
    }
}
