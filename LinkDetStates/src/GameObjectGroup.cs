/*
 * Group over GameObjects that maps activation to SetActive and reads each object's name and
 * hierarchy-active state. Without assigned Targets, Start takes all direct children in order; it
 * then selects position if it is valid, and otherwise hides every target.
 */
using UnityEngine;

public class GameObjectGroup : Group<GameObject> {

    public override string Name(GameObject target)
    {
        return target.name;
    }

    public override void Activate(GameObject target)
    {
        target.SetActive(true);
    }

    public override void Deactivate(GameObject target)
    {
        target.SetActive(false);
    }

    public override bool isActive(GameObject target)
    {
        return target.activeInHierarchy;
    }

    void Start()
    {
        if (Targets == null)
        {
            Targets = new GameObject[this.transform.childCount];
            for (int i = 0; i < this.transform.childCount; i++)
            {
                Targets[i] = this.transform.GetChild(i).gameObject;
            }
        }
        
        // The default position of -1 falls through to ShowNone.
        if (position >= 0 && position < Targets.Length)
        {
            SetCurrent(position);
        }
        else
        {
            ShowNone();
        }
    }
}
