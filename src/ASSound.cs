/*
 * Plays a random clip from listsfx, or sfx when that list is empty, after seconds at VolumeLevel,
 * taking mute from an AudioController if one exists; playback starts on each enable when active is
 * set, and on each Run.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class ASSound : MonoBehaviour {
	public AudioClip sfx;
	public AudioClip[] listsfx;
	private AudioSource _audio;
	public bool loop;
	public float seconds = 0.1f;
	public float VolumeLevel = 1;
	public bool active;
	int randomIndex;

	void Start () {
		_audio = GetComponent<AudioSource>();

		if(FindObjectOfType<AudioController>() != null) {
			_audio.mute = FindObjectOfType<AudioController>().sfxMute;
		}
	}

	public void OnEnable () {
		if(active) {
			StartCoroutine(playAudio(seconds));
		}
	}

	IEnumerator playAudio (float sec) {
		// The int overload excludes the upper bound, so three clips give 0 to 2; loop applies only
		// to sfx.
		randomIndex = Random.Range(0, listsfx.Length);
		yield return new WaitForSeconds(sec);
		if(listsfx.Length > 0) {
			_audio.PlayOneShot(listsfx[randomIndex], VolumeLevel);
		} else {
			if(loop == false) {
				_audio.PlayOneShot(sfx, VolumeLevel);
			} else {
				_audio.clip = sfx;
				_audio.loop = loop;
				_audio.Play();
			}
		}
	}

	public void Run () {
		StartCoroutine(playAudio(seconds));
	}
}
