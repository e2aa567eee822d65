using UnityEngine;

/// <summary>
/// Warning mark of an NPC car (a car coming from behind): shown while the hint is active, never
/// again once the car is destroyed.
/// </summary>
public class SendHint : MonoBehaviour
{
    public GameObject HintObject;

    [System.NonSerialized]
    public bool ActiveHint;
    [System.NonSerialized]
    public bool BeDestroy;

    void OnEnable()
    {
        ActiveHint = false;
        BeDestroy = false;
    }

    void Update()
    {
        if (HintObject == null)
        {
            return;
        }
        bool show = ActiveHint && !BeDestroy;
        if (HintObject.active != show)
        {
            HintObject.SetActiveRecursively(show);
        }
    }
}
