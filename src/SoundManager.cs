/*
 * Plays named groups of sounds. In Awake, each SoundSet set up in the inspector gets its own child
 * GameObject with an AudioSource and a FadeSource, indexed by set name, and every clip of every
 * set is pooled by clip name. The PlaySoundSet overloads look up a set and play on that set's
 * source either a given clip, a pooled clip by name, or the set's next clip in sequence or at
 * random. PlayMusic loops a clip on that source instead, and SetVolume and FadeSet act on its
 * volume. Other code reaches the manager through the lazily found instance property.
 */
using System.Collections.Generic;
using UnityEngine;

#region Wrapper Classes
/// <summary>
/// One named group of clips with its pan, pitch variation and AudioSource priority.
/// </summary>
[System.Serializable]
public class SoundSet
{
    public string name;
    public float pan;
    public List<AudioClip> clips;
    public bool ChangePitch;
    public SetType type = SetType.Sequential;

    /// <summary>
    /// Counts sequential plays to rotate through clips; it is never reset, and the modulo keeps the
    /// index in range.
    /// </summary>
    internal int baseNum;
    /// <summary>
    /// Bounds passed to Random.Range and added to a pitch of 1; the defaults give a pitch between
    /// 0.9 and 1.1.
    /// </summary>
    public float ChangePitch1 = 0.1f;

    public float ChangePitch2 = -0.1f;

    /// <summary>
    /// Copied to AudioSource.priority in Awake, where 0 is the highest priority and 256 the lowest.
    /// </summary>
    public int Priority = 128;
}
#endregion


public class DPSoundManager : MonoBehaviour
{
    #region static Instance

    private static DPSoundManager _instance = null;

    /// <summary>
    /// Searches the scene only while no instance is cached. With none present it logs and returns
    /// null, and the next access searches again.
    /// </summary>
    public static DPSoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DPSoundManager>();
                if (_instance == null)
                {
                    Debug.Log("Adicione o DPSoundManager à cena.");
                }
            }
            return _instance;
        }
    }

    void OnDestroy()
    {
        // Cleared so the next access searches the scene instead of returning this destroyed
        // object.
        _instance = null;
    }

    #endregion

    #region Private Data

    public List<SoundSet> SoundSets;
    private Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
    private Dictionary<string, AudioSource> audioSources = new Dictionary<string, AudioSource>();
    private Dictionary<string, SoundSet> audioSets = new Dictionary<string, SoundSet>();
    private Dictionary<string, FadeSource> fadeSets = new Dictionary<string, FadeSource>();


    #endregion

    #region MonoBehaviour
    // Use this for initialization
    void Awake()
    {
        // Duplicate set names make Dictionary.Add throw, stopping the loop partway.
        foreach (SoundSet set in SoundSets)
        {
            GameObject go = new GameObject(name + "_set_" + set.name);
            go.transform.parent = transform;
            AudioSource newSource = go.AddComponent<AudioSource>();
            audioSources.Add(set.name, newSource);
            newSource.playOnAwake = false;
            newSource.loop = false;
            newSource.priority = set.Priority;
            // Linear rolloff makes the source fade out in a straight line up to 2000 units.
            newSource.rolloffMode = AudioRolloffMode.Linear;
            newSource.maxDistance = 2000;
            audioSets.Add(set.name, set);

            FadeSource fader = go.AddComponent<FadeSource>();
            fadeSets.Add(set.name, fader);

            // Clips are pooled across sets and the first clip with a given name wins, so the
            // clipName overloads can play another set's clip through this set's source.
            foreach (AudioClip clip in set.clips)
            {
                if (!audioClips.ContainsKey(clip.name))
                {
                    audioClips.Add(clip.name, clip);
                }
            }
        }

    }
    #endregion
    #region Public methods
    /// <summary>
    /// Returns null for an unknown set name, as GetSource does.
    /// </summary>
    public SoundSet GetSet(string setName)
    {
        SoundSet set = null;
        if (audioSets.TryGetValue(setName, out set))
        {
            return set;
        }
        return null;
    }


    public AudioSource GetSource(string setName)
    {
        AudioSource audio = null;
        if (audioSources.TryGetValue(setName, out audio))
        {
            return audio;
        }

        return null;
    }
    /// <summary>
    /// Plays the given clip even if it is not in the set; an unknown set name does nothing.
    /// </summary>
    public void PlaySoundSet(string setName, AudioClip clip, float volumeScale = 1.0f)
    {
        SoundSet set = null;
        if (audioSets.TryGetValue(setName, out set))
        {
            AudioSource soundSource = audioSources[setName];

            // Pitch stays on the shared source, so a set with ChangePitch off keeps whatever pitch
            // the last call left, such as one from the explicit-pitch overloads.
            if (set.ChangePitch)
                soundSource.pitch = 1 + Random.Range(set.ChangePitch1, set.ChangePitch2);
            soundSource.panStereo = set.pan;
            // PlayOneShot lets overlapping calls sound together on one source.
            soundSource.PlayOneShot(clip, volumeScale);
        }
    }

    public void PlaySoundSet(string setName, string clipName, float volumeScale = 1.0f)
    {
        SoundSet set = null;
        if (audioSets.TryGetValue(setName, out set))
        {
            AudioClip clip = null;
            if (audioClips.TryGetValue(clipName, out clip))
            {
                AudioSource soundSource = audioSources[setName];

                if (set.ChangePitch)
                    soundSource.pitch = 1 + Random.Range(set.ChangePitch1, set.ChangePitch2);
                soundSource.panStereo = set.pan;
                soundSource.PlayOneShot(clip, volumeScale);
            }
        }
    }

    public void PlaySoundSet(string setName, string clipName, float pitch, float volumeScale = 1.0f)
    {
        SoundSet set = null;
        if (audioSets.TryGetValue(setName, out set))
        {
            AudioClip clip = null;
            if (audioClips.TryGetValue(clipName, out clip))
            {
                AudioSource soundSource = audioSources[setName];

                soundSource.pitch = pitch;
                soundSource.panStereo = set.pan;

                soundSource.PlayOneShot(clip, volumeScale);
            }
        }
    }

    public void PlaySoundSet(string setName, float volumeScale = 1.0f)
    {
        SoundSet set = null;
        if (audioSets.TryGetValue(setName, out set))
        {
            // Sequential sets cycle, so with three clips the calls play 0, 1, 2, 0; an empty list
            // throws in either branch.
            AudioClip clip = (set.type == SetType.Sequential)
                ? set.clips[set.baseNum++ % set.clips.Count]
                : set.clips[Random.Range(0, set.clips.Count)];

            AudioSource soundSource = audioSources[setName];

            if (set.ChangePitch)
                soundSource.pitch = 1 + Random.Range(set.ChangePitch1, set.ChangePitch2);
            soundSource.panStereo = set.pan;
            soundSource.PlayOneShot(clip, volumeScale);
        }
    }

    public void PlaySoundSet(string setName, Vector3 pos, float volumeScale = 1.0f)
    {
        SoundSet set = null;
        if (audioSets.TryGetValue(setName, out set))
        {
            AudioClip clip = (set.type == SetType.Sequential)
                ? set.clips[set.baseNum++ % set.clips.Count]
                : set.clips[Random.Range(0, set.clips.Count)];

            AudioSource soundSource = audioSources[setName];

            if (set.ChangePitch)
                soundSource.pitch = 1 + Random.Range(set.ChangePitch1, set.ChangePitch2);
            soundSource.panStereo = set.pan;
            // PlayClipAtPoint plays on a temporary source of its own, so the pitch and pan just
            // set do not reach this sound.
            AudioSource.PlayClipAtPoint(clip, pos, volumeScale);
        }
    }

    /// <summary>
    /// Two float arguments select this overload, while a single float after the name is taken as
    /// volumeScale by the overload above.
    /// </summary>
    public void PlaySoundSet(string setName, float pitch, float volumeScale)
    {
        SoundSet set = null;
        if (audioSets.TryGetValue(setName, out set))
        {
            AudioClip clip = (set.type == SetType.Sequential)
                ? set.clips[set.baseNum++ % set.clips.Count]
                : set.clips[Random.Range(0, set.clips.Count)];

            AudioSource soundSource = audioSources[setName];

            soundSource.pitch = pitch;
            soundSource.panStereo = set.pan;
            soundSource.PlayOneShot(clip, volumeScale);
        }
    }

    public void SetVolume(string setName, float valueTo)
    {
        // Unlike the play methods, an unknown set name throws KeyNotFoundException here and in
        // FadeSet.
        AudioSource source = audioSources[setName];
        source.volume = valueTo;
    }

    public void FadeSet(string setName, float valueTo, float time, bool stop = false)
    {
        AudioSource source = audioSources[setName];
        FadeSource fader = fadeSets[setName];
        // Goes through the set's own FadeSource, so a new fade on the same set replaces the
        // running one.
        fader.FadeSet(source, valueTo, time, stop);
    }

    public void PlayMusic(string setName, string clipName, float vol = 1)
    {
        SoundSet set = null;
        if (audioSets.TryGetValue(setName, out set))
        {
            AudioClip clip = null;
            if (audioClips.TryGetValue(clipName, out clip))
            {
                // Get Source
                AudioSource soundSource = audioSources[setName];
                soundSource.pitch = 1.0f;
                soundSource.volume = vol;
                soundSource.panStereo = set.pan;
                // Loop and volume stay set afterwards, so later one-shots through this set are
                // scaled by vol.
                soundSource.loop = true;

                // Play
                soundSource.Stop();
                soundSource.clip = clip;
                soundSource.Play();
            }
        }
    }

    public void PlayMusic(string setName, float vol = 1)
    {
        SoundSet set = null;
        if (audioSets.TryGetValue(setName, out set))
        {
            AudioClip clip = null;


            // Always the set's first clip. An empty list throws, and the null check only covers an
            // empty slot in the list.
            clip = set.clips[0];


            if (clip != null)
            {
                // Get Source
                AudioSource soundSource = audioSources[setName];
                soundSource.pitch = 1.0f;
                soundSource.volume = vol;
                soundSource.panStereo = set.pan;
                soundSource.loop = true;

                // Play
                soundSource.Stop();
                soundSource.clip = clip;
                soundSource.Play();
            }
        }
    }

    #endregion
}
