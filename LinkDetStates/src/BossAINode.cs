/*
 * Base for boss AI states, with optional enter, leave and compass hooks.
 */
using UnityEngine;

abstract class BossAINode
{
	public virtual void EnterNode(){}
	public virtual void LeaveNode(){}
    public abstract void Update();
	public virtual void OnUpdateCompass(Transform  newCompass) {}
}
