/*
 * Component exposing an editable string list of levels, empty by default.
 */
using System;
using UnityEngine;

public class NssLevelLoaderParams : MonoBehaviour
{
	public String[] LevelList = new String[] { };
}
