/*
 * Plain data holder pairing an achievement ID with its level and value.
 */
using UnityEngine;

public class ItemAchievement : MonoBehaviour
{
	public ushort ID;
	public byte Level;
	public uint Value;
}
