/*
 * Keeps one AudioController alive across scene loads, since an instance that wakes while another
 * exists destroys itself. Plays sfx clips by index, muted when sfxMute is set.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

    public bool sfxMute;
    public bool musicMute;
    private AudioSource _audio;
    public AudioClip[] sfx;
	// Use this for initialization
	void Awake () {
        _audio = GetComponent<AudioSource>();
        DontDestroyOnLoad(transform.gameObject);
        if (FindObjectsOfType(GetType()).Length > 1)
            DestroyImmediate(gameObject);
	}
	
    public void playSFX(int i)
    {
        _audio.mute = sfxMute;
        _audio.PlayOneShot(sfx[i]);
    }
	
}
