// Stand-in for Unity's ParticleSystem: Play/isPlaying, enableEmission, and Emit adding to the count of emitted particles (emittedCount).
namespace UnityEngine {
	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public int emittedCount;
		public bool isPlaying { get; private set; } = true;   // play on awake, as Unity's default

		public void Play() => isPlaying = true;
		public void Emit(int count) => emittedCount += count;
	}
}
