using UnityEngine;

/// <summary>
/// The agent that AgentAIAction's callbacks receive.
/// </summary>
public class AgentAI : MonoBehaviour {
}
