using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs an AudioSource on the same object; every clip swap and Play call below goes through it.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class LoopBGM : MonoBehaviour {



    public AudioClip StartClip;
    public AudioClip LoopClip;

    // Runs before the first Start too, so the clips start once on the first activation.
    void OnEnable()
    {
       StartCoroutine(playEngineSound());
    }

    /// <summary>
    /// Plays the intro clip once, waits its full length, then switches to the loop clip and keeps
    /// it repeating.
    /// </summary>
    IEnumerator playEngineSound()
    {
        GetComponent<AudioSource>().clip = StartClip;
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(StartClip.length);
        GetComponent<AudioSource>().clip = LoopClip;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;
    }
}
