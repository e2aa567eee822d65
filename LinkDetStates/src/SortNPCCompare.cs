using System.Collections.Generic;

/// <summary>
/// Orders live NPCs from the rearmost to the foremost: by tile, then by distance along the track.
/// </summary>
public class SortNPCCompare : IComparer<SortNPC>
{
    public int Compare(SortNPC x, SortNPC y)
    {
        if (ReferenceEquals(x, y))
        {
            return 0;
        }
        if (x == null || x.npc == null)
        {
            return -1;
        }
        if (y == null || y.npc == null)
        {
            return 1;
        }
        if (x.tileIndex != y.tileIndex)
        {
            return x.tileIndex.CompareTo(y.tileIndex);
        }
        return x.npc.Position.z.CompareTo(y.npc.Position.z);
    }
}
