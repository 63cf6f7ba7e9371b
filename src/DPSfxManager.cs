/*
 * Plays sound effects through a pool of child AudioSources collected in Awake, using the first one
 * not currently playing; when every source is busy the clip is silently dropped.
 */
using UnityEngine;

public class DPSfxManager : MonoBehaviour
{
    private AudioSource[] audio;

    private void Awake()
    {
        audio = GetComponentsInChildren<AudioSource>();
    }

    public void Play(AudioClip clip)
    {
        for (int i = 0; i < audio.Length; i++)
        {
            if (!audio[i].isPlaying)
            {
                // Reset to 1 because a source may still hold a random pitch left by the ranged
                // overload below.
                audio[i].pitch = 1f;
                audio[i].PlayOneShot(clip);
                break;
            }
        }
    }
    public void Play(AudioClip clip, float minPitch, float maxPitch)
    {
        for (int i = 0; i < audio.Length; i++)
        {
            if (!audio[i].isPlaying)
            {
                audio[i].pitch = Random.Range(minPitch, maxPitch);
                audio[i].PlayOneShot(clip);
                break;
            }
        }
    }
}
