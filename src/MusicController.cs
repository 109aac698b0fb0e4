/*
 * On start, queues track number myMyMusic from a MusicManager if one exists, and that manager then
 * fades over to it.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	public int myMusic;
	private MusicManager musicManager;

	// Use this for initialization
	void Start () {
		if(FindObjectOfType<MusicManager>() != null){
			musicManager = FindObjectOfType<MusicManager>();
			musicManager.queueMusic = musicManager.listMusic[myMusic];
		}
	}
		
}
