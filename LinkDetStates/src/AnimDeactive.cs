/*
 * Turns an assigned GameObject and its children on or off, and does nothing when none is assigned.
 */
using UnityEngine;

public class AnimDeactive : MonoBehaviour
{
    public GameObject target;
    private void DeActiveTarget()
    {
        // Unity's bool check also treats a destroyed object as missing.
        if (target)
            target.SetActiveRecursively(false);
    }
    
    private void ActiveTarget()
    {
        if (target)
            target.SetActiveRecursively(true);
    }
}
