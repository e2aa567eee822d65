using BehaviorDesigner.Runtime;

/// <summary>
/// Behaviour tree variable holding an NPC actor's life state.
/// </summary>
[System.Serializable]
public class SharedActorLifeState : SharedVariable<ActorLifeState>
{
}
