using UnityEngine;

public class Rotate : MonoBehaviour {

	public float speed; 
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Turns by speed degrees each frame, so the spin rate changes with the frame rate.
		transform.Rotate(Vector3.up * speed);
	}
}
