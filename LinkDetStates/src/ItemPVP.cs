/*
 * Defines a component with a Start, an Update and an Init for challenge info, all with empty
 * bodies.
 */
using UnityEngine;
using Protocol;

public class ItemPVP : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void Init(STFriendChallengeInfo info)
	{

	}
}
