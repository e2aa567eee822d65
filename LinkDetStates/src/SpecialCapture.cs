using UnityEngine;

/// <summary>
/// Capture volume under a special NPC car: when the player's cut-tester collider enters it, the
/// owner car's cut-in test starts from there (as BoomTarget does for its own volume), so the pass
/// counts even where the player's ray misses the car's body.
/// </summary>
public class SpecialCapture : MonoBehaviour
{
    ssNPCVehicle mOwner;

    public void Init(ssNPCVehicle owner)
    {
        mOwner = owner;
    }

    void OnTriggerEnter(Collider other)
    {
        if (mOwner == null || !mOwner.enabled || other.gameObject.name != "CutTester")
        {
            return;
        }
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        if (player == null || other.transform.parent == null || other.transform.parent.gameObject != player.gameObject)
        {
            return;
        }
        CutTester cutTester = mOwner.GetComponent<CutTester>();
        if (cutTester != null)
        {
            cutTester.StartTestCutIn(other.transform.position);
        }
    }
}
