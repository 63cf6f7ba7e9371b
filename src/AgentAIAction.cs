/// <summary>
/// Callbacks an implementer supplies for an AgentAI, one per state (stop, wander, pursuit, attack,
/// flee, dead) plus no-path and player-far-away cases; each receives the AgentAI, the acting entity
/// and the player entity.
/// </summary>
public interface AgentAIAction
{
	void OnStateStop(AgentAI ai, DPEntity entity, DPEntity player);
	void OnStateWander(AgentAI ai, DPEntity entity, DPEntity player);
	void OnStatePursuit(AgentAI ai, DPEntity entity, DPEntity player);
	void OnStateAttack(AgentAI ai, DPEntity entity, DPEntity player);
	void OnStateFlee(AgentAI ai, DPEntity entity, DPEntity player);
	void OnStateDead(AgentAI ai, DPEntity entity, DPEntity player);

	void OnNoPath(AgentAI ai, DPEntity entity, DPEntity player);
	void OnPlayerFarAway(AgentAI ai, DPEntity entity, DPEntity player);
}
