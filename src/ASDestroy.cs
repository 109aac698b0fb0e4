/*
 * Destroys prefab, which defaults to this GameObject, after seconds; when refer is set, only if
 * its TriggerTracker reports neither PlayerOn nor CloneOn.
 */
using UnityEngine;
using System.Collections;

public class ASDestroy : MonoBehaviour {
	public GameObject prefab;
	public bool active;
	public GameObject refer;
	public float seconds = 0.1f;

	void Start () {
		if(prefab == null) {
			prefab = transform.gameObject;
		}
		if(active) {
			StartCoroutine(DestroyObject(seconds, prefab));
		}
	}

	 IEnumerator DestroyObject (float sec, GameObject pre) {
		yield return new WaitForSeconds(sec);
		if(refer != null) {
			if(refer.GetComponent<TriggerTracker>().PlayerOn == false && refer.GetComponent<TriggerTracker>().CloneOn == false) {
				Destroy(pre);
			}
		} else {
			Destroy(pre);
		}
	}

	/// <summary>
	/// refer is kept after the call, so a later Run() without arguments still applies the same
	/// trigger check.
	/// </summary>
	public void Run (GameObject refee) {
		refer = refee;
		StartCoroutine(DestroyObject(seconds, prefab));
	}

	public void Run () {
		StartCoroutine(DestroyObject(seconds, prefab));
	}

}
