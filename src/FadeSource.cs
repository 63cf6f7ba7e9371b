/*
 * Fades an AudioSource's volume toward a target over a given time in a coroutine, and can stop the
 * source at the end. The coroutine is started by name so that a new FadeSet can halt a running
 * fade with StopCoroutine before starting its own, leaving one fade at a time per component.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class FadeSource : MonoBehaviour
{

    /// <summary>
    /// Bundles the arguments because the string form of StartCoroutine passes only one parameter.
    /// </summary>
    private struct FadeParams
    {
        public AudioSource src;
        public float val;
        public float time;
        public bool stop;
    }
    private bool trackFading = false;

    void Awake()
    {

    }

    public void FadeSet(AudioSource src, float valueTo, float time, bool stop = false)
    {
        FadeParams p;
        p.src = src;
        p.val = valueTo;
        p.time = time;
        p.stop = stop;
        if (trackFading)
        {
            StopCoroutine("_FadeTo");
        }
        StartCoroutine("_FadeTo", p);
    }

    private IEnumerator _FadeTo(FadeParams p)
    {
        trackFading = true;
        float initialVol = p.src.volume;
        float difference = Mathf.Abs(p.val - p.src.volume);
        float elapsed = 0.0f;

        // Near-zero durations set the volume directly instead of dividing elapsed by almost
        // nothing.
        if (p.time < 0.001f)
        {
            p.src.volume = p.val;

            // Stop if need to
            if (p.stop)
            {
                p.src.Stop();
            }
            trackFading = false;
            yield break;
        }

        // Lerp clamps its factor at 1, so once elapsed reaches time the volume equals the target
        // and the loop ends; fading from 1 to 0 over 2 s gives 0.5 after 1 s.
        while (difference > 0.01f)
        {
            elapsed += Time.deltaTime;
            p.src.volume = Mathf.Lerp(initialVol, p.val, elapsed / p.time);
            difference = Mathf.Abs(p.val - p.src.volume);
            yield return null;
        }

        // Snaps to the exact target, since the loop stops as soon as it is within 0.01 of it.
        p.src.volume = p.val;

        // Stop if need to
        if (p.stop)
        {
            p.src.Stop();
        }
        trackFading = false;
    }
}
