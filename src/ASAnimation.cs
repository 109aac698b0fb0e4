/*
 * Plays a named clip on a chosen Animation after a delay, optionally showing an alert object 0.35
 * s before it, then after NextScriptTime triggers the Action component on another object. When
 * refer is set, the alert and clip run only if that object's TriggerTracker reports neither
 * PlayerOn nor CloneOn. Start runs this once when active is set, and either Run overload runs it
 * on demand.
 */
using UnityEngine;
using System.Collections;


public class ASAnimation : MonoBehaviour {

	public Animation animationObject;

	public AnimationClip anim;

	public GameObject Action;

	public bool active;

	[Header("Alert Object:")]
    [Space(10)]
    public bool Alert = false;

    public GameObject ObjectAlert;

    [Header("References:")]
    [Space(10)]
    public	GameObject refer;
	public 	float seconds = 0.1f;

	public	float NextScriptTime = 0.1f;


	void Start () {
		if(active) {
			StartCoroutine(AnimateObject());
		}
	}

	IEnumerator AnimateObject () {
		yield return new WaitForSeconds(seconds);

		if(refer != null) {
			if(refer.GetComponent<TriggerTracker>().PlayerOn == false && refer.GetComponent<TriggerTracker>().CloneOn == false) {
				if(Alert == true) {
                   ObjectAlert.SetActive(true);
                   yield return new WaitForSeconds(.35f);
                }
				animationObject.GetComponent<Animation>().Play(anim.name);
			} 
		} else {
			if(Alert == true) {
                   ObjectAlert.SetActive(true);
                   yield return new WaitForSeconds(.35f);
                }
			animationObject.GetComponent<Animation>().Play(anim.name);
		}

		// This step and the alert reset below run even when the trigger check skipped the clip.
		if(Action != null) {
          yield return new WaitForSeconds(NextScriptTime);
          Action.GetComponent<Action>().ActivateActions(false);
        }


        if(Alert == true) {
          ObjectAlert.SetActive(false);
        }
		
	}

	public void Run (GameObject referee) {
		refer = referee;
		StartCoroutine(AnimateObject());
	}

	public void Run () {
		StartCoroutine(AnimateObject());
	}

}
