/*
 * Keeps one boolean per expected sender and fires onState's Action once all are true, otherwise
 * offState's Action if one is set.
 */
using UnityEngine;

public class ASConditionalListener : MonoBehaviour {
	public GameObject onState;
	public GameObject offState;
    public bool[] condition;
    public GameObject[] prefab;

	void Start() {
		if(onState == null) {
			onState = gameObject;
		}
	}

	public void Run(bool state, GameObject go) {
		int met = 0, flipped = 0;

		for(int k = 0; k < condition.Length; k++) {
			// At most one entry flips per call, the first whose prefab matches go; e.g.
			// [true,false] with the second sender sending true gives met 2 and fires onState.
			if(condition[k] != state && prefab[k] == go && flipped < 1) {
				condition[k] = state;
				flipped++;
			}
			if(condition[k] == true)
				met++;
		}
		
		if(met == condition.Length) {
			onState.GetComponent<Action>().ActivateActions (false);
		} else if(met < condition.Length && offState != null) {
			offState.GetComponent<Action>().ActivateActions (false);
		}
	}

}
