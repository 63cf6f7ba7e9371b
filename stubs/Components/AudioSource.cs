// Stand-in for Unity's AudioSource and AudioRolloffMode: plays nothing, keeps its settings, lists the clips it started (played) and is playing until the clip's length (over |pitch|) has passed in unscaled time, or while looping.
using System.Collections.Immutable;

namespace UnityEngine {
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, panStereo, maxDistance = 500f;
		public bool loop, playOnAwake = true;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		public ImmutableList<AudioClip> played = ImmutableList<AudioClip>.Empty;
		bool playing;
		float clipEnd, oneShotEnd;

		public bool isPlaying => playing && (loop || Time.unscaledTime < clipEnd) || Time.unscaledTime < oneShotEnd;

		void OnEnable() { if (playOnAwake && clip != null) Play(); }

		public void Play() {
			if (clip == null) return;
			playing = true;
			clipEnd = Time.unscaledTime + clip.length / Mathf.Abs(pitch);
			played = played.Add(clip);
		}
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
			oneShotEnd = Mathf.Max(oneShotEnd, Time.unscaledTime + clip.length / Mathf.Abs(pitch));
			played = played.Add(clip);
		}
		public void Stop() { playing = false; oneShotEnd = 0f; }

		// As Unity: a temporary "One shot audio" object at the position, destroyed when the clip has played.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
		}
	}
}
