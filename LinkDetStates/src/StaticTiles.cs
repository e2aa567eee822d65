/*
 * While H or P is held, checked once per frame, sums the Length of every entry in the sibling
 * track manager's TilesLayout. The P variant stops before the first entry whose boss type is
 * Helicopter.
 */
using UnityEngine;

public class StaticTiles : MonoBehaviour 
{
    private ssTrackManager thisTrackManager;
	// Use this for initialization
	void Start () 
    {
        // Returns null when no track manager is on this object, and both counters check for that.
        thisTrackManager = transform.GetComponent<ssTrackManager>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKey(KeyCode.H))
        {
            CountTiles();
        }

        if (Input.GetKey(KeyCode.P))
        {
            CountTilesNoBoss();
        }
	}

    private void CountTiles()
    {
        if (thisTrackManager != null)
        {
            int count = 0;
            int length = thisTrackManager.TilesLayout.Length;
            for (int i = 0; i < length; i++)
            {
                count += thisTrackManager.TilesLayout[i].Length;
            }
        }
    }

    private void CountTilesNoBoss()
    {
        if (thisTrackManager != null)
        {
            int count = 0;
            int length = thisTrackManager.TilesLayout.Length;
            for (int i = 0; i < length; i++)
            {
                // The Helicopter entry itself and every entry after it are left out of the count.
                if (thisTrackManager.TilesLayout[i].generateBossType == ssBossManager.BossType.Helicopter)
                {
                    break;
                }
                count += thisTrackManager.TilesLayout[i].Length;
            }
        }
    }
}
