/*
 * Holds an inspector-set list of help names and nothing else.
 */
using UnityEngine;

public class HelpCfg : MonoBehaviour 
{
	public string[] helpNames;
}
