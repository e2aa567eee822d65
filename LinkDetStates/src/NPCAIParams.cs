using UnityEngine;

/// <summary>
/// Put on an AI car's behaviour-tree object: the behaviour parameters of the car's actor
/// (game module registry, vehicle, actor) that the tree's tasks read when they start.
/// </summary>
public class NPCAIParams : MonoBehaviour
{
    public GameBehaviourParams GBParams;
}
