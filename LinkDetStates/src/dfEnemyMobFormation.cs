using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mob formations of boss and station modes. The config gives, per formation group, formations
/// made of lines of five lane values (a mob or item id, 0 for an empty lane). RandomFormation
/// picks one formation of a group; the instance walks its lines from the first one.
/// </summary>
public class dfEnemyMobFormation
{
    public const int LaneNum = 5;

    // group id -> formation id -> lines in order.
    private static Dictionary<uint, Dictionary<uint, List<int[]>>> formations = new Dictionary<uint, Dictionary<uint, List<int[]>>>();

    private List<int[]> lines = new List<int[]>();
    private int curLine;

    public static void Clear()
    {
        formations.Clear();
    }

    public static void Release()
    {
        formations.Clear();
    }

    /// <summary>
    /// Sets line 'line' (0-based) of a formation to the given lane values; lines missing before it
    /// stay empty.
    /// </summary>
    public static void AddData(uint group, uint formationId, int line, List<int> columns)
    {
        if (line < 0)
        {
            return;
        }
        Dictionary<uint, List<int[]>> groupFormations;
        if (!formations.TryGetValue(group, out groupFormations))
        {
            groupFormations = new Dictionary<uint, List<int[]>>();
            formations.Add(group, groupFormations);
        }
        List<int[]> formationLines;
        if (!groupFormations.TryGetValue(formationId, out formationLines))
        {
            formationLines = new List<int[]>();
            groupFormations.Add(formationId, formationLines);
        }
        while (formationLines.Count <= line)
        {
            formationLines.Add(new int[LaneNum]);
        }
        int[] lanes = formationLines[line];
        for (int i = 0; i < LaneNum; i++)
        {
            lanes[i] = (columns != null && i < columns.Count) ? columns[i] : 0;
        }
    }

    /// <summary>
    /// One formation of the group, picked at random, at its first line; null for an unknown group.
    /// </summary>
    public static dfEnemyMobFormation RandomFormation(uint group)
    {
        Dictionary<uint, List<int[]>> groupFormations;
        if (!formations.TryGetValue(group, out groupFormations) || groupFormations.Count == 0)
        {
            return null;
        }
        int pick = Random.Range(0, groupFormations.Count);
        foreach (KeyValuePair<uint, List<int[]>> pair in groupFormations)
        {
            if (pick-- == 0)
            {
                dfEnemyMobFormation formation = new dfEnemyMobFormation();
                formation.lines = pair.Value;
                formation.curLine = 0;
                return formation;
            }
        }
        return null;
    }

    public void Reset()
    {
        curLine = 0;
    }

    /// <summary>
    /// Copies the lane values of the current line (all 0 when past the end).
    /// </summary>
    public void GetCurFormationInfo(ref int[] lanes)
    {
        if (lanes == null || lanes.Length < LaneNum)
        {
            lanes = new int[LaneNum];
        }
        int[] line = (curLine >= 0 && curLine < lines.Count) ? lines[curLine] : null;
        for (int i = 0; i < LaneNum; i++)
        {
            lanes[i] = line != null ? line[i] : 0;
        }
    }

    /// <summary>
    /// Goes to the next line; false when the formation has no more lines.
    /// </summary>
    public bool MoveToNext()
    {
        if (curLine < lines.Count)
        {
            curLine++;
        }
        return curLine < lines.Count;
    }
}
