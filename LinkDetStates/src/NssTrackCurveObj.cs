/*
 * Holds a track's curve asset, bend path and minimap mesh; clears the curve reference when
 * destroyed.
 */
using UnityEngine;

public class NssTrackCurveObj : MonoBehaviour 
{
    public string TrackBendPath = string.Empty;
    public Object TrackCurveObj;
    public Mesh   TrackMiniMapMesh;

    private void OnDestroy()
    {
        TrackCurveObj = null;
    }
}
