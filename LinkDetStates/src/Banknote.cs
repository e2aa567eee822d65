/*
 * Behaves as its coin base class but turns bInMagneticState back on after every Reset.
 */
using UnityEngine;


public class Banknote : ssGoldCoin
{

    protected override void Start()
    {
        base.Start();
    }

    public override void Reset()
    {
        base.Reset();
        bInMagneticState = true;
    }

}
