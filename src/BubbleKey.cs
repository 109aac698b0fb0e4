/*
 * Holds the bubkey string and the refBub object for other code to read.
 */
using UnityEngine;

public class BubbleKey : MonoBehaviour {

    public string bubkey;
    public GameObject refBub;
	
}
