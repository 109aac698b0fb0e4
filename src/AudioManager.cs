/*
 * Plays every sfx clip whose name equals the requested string as a full-volume one-shot on the
 * required AudioSource; no match plays nothing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        _audio = GetComponent<AudioSource>();
	}
    public AudioClip[] sfx;
    private AudioSource _audio;
    public void playAudio(string clipname)
    {
        foreach(AudioClip clip in sfx)
        {
            if (clip.name == clipname)
            {
                _audio.PlayOneShot(clip, 1f);
            }

        }
    }
}
