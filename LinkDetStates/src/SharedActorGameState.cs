using BehaviorDesigner.Runtime;

/// <summary>
/// Behaviour tree variable holding an actor's game state.
/// </summary>
[System.Serializable]
public class SharedActorGameState : SharedVariable<ActorGameState>
{
}
