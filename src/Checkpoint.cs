/*
 * While a collider tagged Player stays in this trigger, OIPR's resetSpawn is set to
 * respawnLocation.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	public ObjectsInPlayerRange OIPR;
	public Transform respawnLocation;
	// Use this for initialization
	void Start () {
	
	}

	public void OnTriggerStay(Collider other) {
		if(other.tag=="Player")
			OIPR.resetSpawn = respawnLocation;
	}
}
