/*
 * Plain data holders that pair a nitrous effect type with a status or a spawned GameObject.
 */
using UnityEngine;

public class N2oEffectInfo
{
	public N2oEffectType EffectType;    
	public N2oEffectStatu EffectStatu;
};

public class N2oEffectObj
{
	public N2oEffectType EffectType;
	public GameObject	Effect;
};
