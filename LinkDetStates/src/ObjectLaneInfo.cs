/*
 * Stores a blocked lane range and, at Start, classifies the object for collisions by its nearest
 * matching ancestor: StaticObjects or DynamicObjects make it a scene object, N2oObjects an N2o
 * object, and no match leaves None.
 */
using UnityEngine;

public class ObjectLaneInfo : MonoBehaviour
{
    public int BlockLaneBegin = 0;
    public int BlockLaneEnd = 0;
    [HideInInspector]
    public CollisionObjectType mCollisionType = CollisionObjectType.None;
    void Start()
    {
        mCollisionType = GetCollisionType();
    }

    /// <summary>
    /// The walk starts at the parent, so the object's own name is never checked.
    /// </summary>
    CollisionObjectType GetCollisionType()
    {
        Transform p = transform.parent;
        while (p != null)
        {
            if (p.name == "StaticObjects" || p.name == "DynamicObjects")
            {
                return CollisionObjectType.ScenceObject;
            }
            if (p.name == "N2oObjects")
            {
                return CollisionObjectType.N2oObject;
            }
            p = p.parent;
        }
        return CollisionObjectType.None;
    }
}
