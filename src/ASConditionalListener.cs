using UnityEngine;

/// <summary>
/// Fires onState when every condition is true, otherwise offState if it is set.
/// </summary>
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

	/// <summary>
	/// At most one matching entry flips per call, so duplicate senders in prefab change one slot at
	/// a time.
	/// </summary>
	public void Run(bool state, GameObject go) {
		int j = 0, i = 0;

		for(int k = 0; k < condition.Length; k++) {
			if(condition[k] != state && prefab[k] == go && i < 1) {
				condition[k] = state;
				i++;
			}
			if(condition[k] == true)
				j++;
		}
		
		// An empty condition array counts as all met.
		if(j == condition.Length) {
			onState.GetComponent<Action>().ActivateActions (false);
		} else if(j < condition.Length && offState != null) {
			offState.GetComponent<Action>().ActivateActions (false);
		}
	}

}
