// Stand-in for Unity's Animator (no controller): keeps the state last played (currentState), the triggers set and not reset and the last trigger.
using System.Collections.Immutable;

namespace UnityEngine {
	public class Animator : Behaviour {
		public string currentState, lastTrigger;
		// Immutable, so clones made by Instantiate never share changes.
		public ImmutableHashSet<string> triggers = ImmutableHashSet<string>.Empty;

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => currentState = stateName;
		public void SetTrigger(string name) { triggers = triggers.Add(name); lastTrigger = name; }
		public bool WasTriggered(string name) => triggers.Contains(name);
		public void SetInteger(string name, int value) { }
	}
}
