/*
 * After seconds, reports a state to the ASConditionalListener on prefab, passing its own
 * GameObject so the listener can find its slot; with refer set, it reports only while that
 * TriggerTracker shows neither player nor clone.
 */
using UnityEngine;
using System.Collections;

public class ASConditionalSender : MonoBehaviour {
	public GameObject prefab;
	public bool active;
	public GameObject refer;
	public float seconds = 0.1f;

	void Start () {
		if(prefab == null) {
			prefab = gameObject;
		}
		if(active) {
			// prefab goes through Unity's object-to-bool conversion here, so state is true because
			// prefab was just set.
			StartCoroutine(ActiveObject(seconds, (prefab)));
		}
	}

	public void Run (bool state, GameObject refee) {
		refer = refee;
		StartCoroutine(ActiveObject(seconds, state));
	}

	public void Run (bool state) {
		StartCoroutine(ActiveObject(seconds, state));
	}

	IEnumerator ActiveObject (float sec, bool state) {
		yield return new WaitForSeconds(sec);
		if(refer != null) {
			if(refer.GetComponent<TriggerTracker>().PlayerOn == false && refer.GetComponent<TriggerTracker>().CloneOn == false) {
				prefab.GetComponent<ASConditionalListener>().Run(state, this.gameObject);
				// refer is cleared only after a report is sent, so a blocked attempt keeps it for
				// the next run.
				refer = null;
			}
		} else {
			prefab.GetComponent<ASConditionalListener>().Run(state, this.gameObject);
		}
	}

}
