// Stand-in for Unity's ParticleSystem: Play (nothing to show), enableEmission, and Emit adding to the count of emitted particles (emittedCount).
namespace UnityEngine {
	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public int emittedCount;

		public void Play() { }
		public void Emit(int count) => emittedCount += count;
	}
}
