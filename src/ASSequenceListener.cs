/*
 * Records reporting senders in arrival order and, once as many have arrived as prefab has entries,
 * compares the record with prefab. A full match fires onState's Action; anything else clears the
 * record and fires offState's Action if set, so the sequence must start over.
 */
using UnityEngine;
using System.Collections.Generic;

public class ASSequenceListener : MonoBehaviour {
	public GameObject onState;
	public GameObject offState;
    bool conditionsmet = false;
    public GameObject[] prefab;
    public List <GameObject> sequenced = new List <GameObject>();

	void Start() {
		if(onState == null) {
			onState = gameObject;
		}
	}

	public void Run(bool state, GameObject go) {

        int matched = 0;

        sequenced.Add (go);
        
            // E.g. with prefab [A,B,C], reports A,C,B give matched 2 and clear the record, while
            // A,B,C give 3.
            if(sequenced.Count == prefab.Length) {
                 Debug.Log (" sequence matches the length of prefabs");
               foreach (GameObject sender in sequenced) {
                    // matched counts matches at the same positions, so any wrong position fails the
                    // sequence.
                    if (sender == prefab [matched] ) {
                        matched++;
                
                  } 

                }
            
                if(matched == prefab.Length) {
                    onState.GetComponent<Action>().ActivateActions (false);
                    Debug.Log (" sequence matched. good to go");
                
                } else if(matched < prefab.Length) {
                    Debug.Log ("clear out sequence recording");
                    sequenced.Clear();
                    if(offState != null) {
                        offState.GetComponent<Action>().ActivateActions (false);
                    }
                
                } 
            }
		 
		
		
		
	}

}
