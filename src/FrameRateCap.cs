using UnityEngine;

public class FrameRateCap : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Caps rendering at 30 frames per second on every platform.
		Application.targetFrameRate = 30;
	}

	
}
