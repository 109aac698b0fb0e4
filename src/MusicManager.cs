/*
 * A persistent music player that crossfades between tracks. Each frame, while swap is set, fadeIn
 * raises the volume from dimVol. Whenever queueMusic differs from currentMusic, fadeOut lowers the
 * volume below 0.1, switches clips, restarts playback and sets swap so that the new track fades
 * in.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
    public AudioClip[] listMusic;
    [Space]
    public AudioClip currentMusic;
    public AudioClip queueMusic;
    private AudioSource _audio;
    public float dimVol;
    public float audio2Volume;
    public bool swap= true;
    public bool mute;

    public float VolumeLevel = 1;


	// Use this for initialization
	void Awake () {
		_audio = GetComponent<AudioSource>();

		DontDestroyOnLoad(transform.gameObject);
		// This runs after DontDestroyOnLoad, so the count includes this object. A copy that
		// arrives with a reloaded scene destroys itself before it touches the mute setting.
		if(FindObjectsOfType(GetType()).Length > 1)
		{
			DestroyImmediate(gameObject);
			return;
		}

		if (GameObject.Find ("AudioManager")) {
			_audio.mute = GameObject.Find ("AudioManager").GetComponent<AudioController> ().musicMute;
		}

	}

    void playMusic()
    {
        _audio.clip = currentMusic;
        _audio.loop = true;
        _audio.Play();
    }
    void Start ()
   {
       audio2Volume = VolumeLevel;
        playMusic();
	
	}

	// Update is called once per frame
	void Update () {

        if (swap){

            fadeIn();

        }

        if (currentMusic != queueMusic) {
            fadeOut();

        }

	}
	public void musicMute (bool option){
		_audio.mute = option;
	}

	public bool myMute (){
		return _audio.mute;
	}
    void fadeOut()
    {
        if (audio2Volume >= 0.1f)
        {
            audio2Volume -= .4f * Time.deltaTime;
            _audio.volume = audio2Volume;

        }
        else
        {
            currentMusic = queueMusic;
            _audio.Stop();
            playMusic();
            audio2Volume = VolumeLevel;
            swap = true;

        }
    }
    void fadeIn()
    {
        if(dimVol <= VolumeLevel){
            // At 0.3 per second, fading in from 0 to a VolumeLevel of 1 takes about 3.3 seconds.
            // fadeOut, at 0.4 per second, takes about 2.3 seconds to fall from 1 to below 0.1.
            dimVol += .3f * Time.deltaTime;
           _audio.volume = dimVol;
        }else{
            swap = false;
            dimVol = 0f;
        }
    }
}
