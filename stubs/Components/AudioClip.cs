// Stand-in for Unity's AudioClip: a silent clip with its name, sample count, channels, frequency and length (samples / frequency seconds).
namespace UnityEngine {
	public class AudioClip : Object {
		public int samples, channels, frequency;
		public float length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
	}
}
