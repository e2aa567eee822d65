/*
 * Lottery data item that plays its attached Animation, if any, on Start.
 */
using UnityEngine;

public class ItemAnniversaryAward : ItemLotteryData
{
    void Start()
    {
        if (animation)
        {
            animation.Play();
        }
    }
}
