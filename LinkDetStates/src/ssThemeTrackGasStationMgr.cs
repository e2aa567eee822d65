/*
 * Stores gas station templates by index and returns the one for a type, or null when the index is
 * out of range.
 */
using UnityEngine;

public class ssThemeTrackGasStationMgr : MonoBehaviour
{
    [HideInInspector]
    public GameObject[] gasStationTemplate = new GameObject[ 7 ];

    public GameObject GetGasStationTemplate( int _type )
    {
        if( _type >= 0 && _type < gasStationTemplate.Length )
        {
            return gasStationTemplate[ _type ];
        }
        return null;
    }
}
