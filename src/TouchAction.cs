using UnityEngine;

/// <summary>
/// Sits on the interactive sign: a tap hands on to refGO's ObjectInteractive, then closes the sign.
/// </summary>
public class TouchAction : MonoBehaviour {
	public GameObject refGO;

	void OnMouseDown () {
		refGO.GetComponent<ObjectInteractive>().Consumed();
		// Consumed forgets the sign, so it is closed here as ObjectInteractive.OnTriggerExit would.
		GameObject sign = GetComponentInParent<Action>().gameObject;
		sign.GetComponent<Action>().ActivateActions(false);
		sign.GetComponentInChildren<Collider>().enabled = false;
	}
}
