using UnityEngine;

/// <summary>
/// Row of the item race ranking on the HUD: a racer's name and current place.
/// </summary>
public class GameUIRankingItem : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel RankLabel;

    ssVehicle mTarget;
    int mShownRank = -1;

    public void SetTargetVehicle(ssVehicle vehicle)
    {
        mTarget = vehicle;
        mShownRank = -1;
        if (NameLabel != null && vehicle != null)
        {
            NameLabel.text = vehicle.VehicleName;
        }
        Refresh();
    }

    void Update()
    {
        Refresh();
    }

    void Refresh()
    {
        if (mTarget == null || RankLabel == null)
        {
            return;
        }
        int rank = mTarget.irPlayerRank;
        if (rank != mShownRank)
        {
            mShownRank = rank;
            RankLabel.text = rank.ToString();
        }
    }
}
