/*
 * Holds an item ID and count for a pick-up, storing both in IntCrypto wrappers accessed through
 * their Value property.
 */
using UnityEngine;
public class ItemPickUpInfo
{
    /// <summary>
    /// The starting values -1 and 0 are overwritten right away, because the only constructor
    /// assigns both properties.
    /// </summary>
    private IntCrypto mID = new IntCrypto(-1);
    private IntCrypto mNum = new IntCrypto(0);
    public ItemPickUpInfo(int id, int num)
    {
        ID = id;
        Num = num;
    }
    public int ID
    {
        get { return mID.Value; }
        set { mID.Value = value; }
    }

    public int Num
    {
        get { return mNum.Value; }
        set { mNum.Value = value; }
    }
}
