/*
 * Contract for collecting GameObjects to warm up; the caller's list is passed by ref, so an
 * implementation may fill it or replace it.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ssIWarmupIngameGoCollector
{
	void GetWarmupGameObjects(ref List<GameObject> _result);
}
