/*
 * Holds achievement records in one static dictionary keyed by uint.
 */
using System.Collections.Generic;
using SSRes;
using UnityEngine;

public class ssAchievementData
{
	public static Dictionary<uint, Protocol.AchievementInfo> m_AchievementList = new Dictionary<uint, Protocol.AchievementInfo>();
}
