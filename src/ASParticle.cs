/*
 * After seconds, starts or stops the ParticleSystem on prefab, which defaults to this GameObject,
 * gated by refer's TriggerTracker when refer is set. With stopParticle set every run is a stop;
 * otherwise a start, followed by a stop after stopAfter seconds when that is above 0.
 */
using UnityEngine;
using System.Collections;

public class ASParticle : MonoBehaviour {
	public float stopAfter;
	public GameObject prefab;
	public bool active;
	public bool stopParticle;


	public GameObject refer;
	public 	float seconds = 0.1f;

	void Start () {
		if(prefab == null) {
			prefab = transform.gameObject;
		}
		if(active) {
			StartCoroutine(ParticleObject());
		}
	}

	IEnumerator ParticleObject () {
		yield return new WaitForSeconds(seconds);
			ParticleSystem emitter = prefab.GetComponent<ParticleSystem>();
			if(refer != null) {
				// As in the other scripts, this passes only when neither the player nor the clone is
				// on the trigger.
				if(refer.GetComponent<TriggerTracker>().PlayerOn == false && refer.GetComponent<TriggerTracker>().CloneOn == false) {
					if(stopParticle == true) {
						emitter.Stop();
					} else {
						if(!emitter.isPlaying) {
	    				// Simulate(0, true, true) restarts the system and its children from time
	    				// zero, and emission is enabled before Play; a system already playing just
	    				// gets Play.
	    				emitter.Simulate(0f, true, true);
	    				var psemit = emitter.emission;
		    			psemit.enabled = true;
	      				emitter.Play();
	   					} else {
	    				emitter.Play();
	    			}
	    			if(stopAfter > 0) {
	    				yield return new WaitForSeconds(stopAfter);
	      				emitter.Stop();
	    			}
				}
			}
		} else {
			if(stopParticle == true) {
				emitter.Stop();
			} else {
				// Same start logic as the guarded branch above.
				if(!emitter.isPlaying) {
    				emitter.Simulate(0f, true, true);
    				var psemit = emitter.emission;
	    			psemit.enabled = true;
      				emitter.Play();
   					} else {
    				emitter.Play();
    			}
    			if(stopAfter > 0) {
    				yield return new WaitForSeconds(stopAfter);
      				emitter.Stop();
    			}
			}
		}
	}

	public void Run (GameObject refee) {
		refer = refee;
		StartCoroutine(ParticleObject());
	}

	public void Run () {
		StartCoroutine(ParticleObject());
	}
}
