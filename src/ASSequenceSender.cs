/*
 * After seconds, reports to the ASSequenceListener on prefab, identifying itself by its own
 * GameObject. With refer set, nothing is sent while that TriggerTracker shows the player or clone,
 * and refer is cleared only once a report goes out.
 */
using UnityEngine;
using System.Collections;

public class ASSequenceSender : MonoBehaviour {
	public GameObject prefab;
	public bool active;
	public GameObject refer;
	public float seconds = 0.1f;

	void Start () {
		if(prefab == null) {
			prefab = gameObject;
		}
		if(active) {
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
				prefab.GetComponent<ASSequenceListener>().Run(state, this.gameObject);
				refer = null;
			}
		} else {
			prefab.GetComponent<ASSequenceListener>().Run(state, this.gameObject);
		}
	}

}
