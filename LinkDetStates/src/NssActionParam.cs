using UnityEngine;

/// <summary>
/// Base of the components that carry the parameters of a scene action (added N2O, lap count,
/// scene animation, large actor), put on the trigger object the action belongs to.
/// </summary>
public class NssActionParam : MonoBehaviour
{
}
