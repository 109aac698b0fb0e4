using UnityEngine;

/// <summary>
/// Sits on the interactive sign: a tap hands on to refGO's ObjectInteractive, then closes the sign.
/// While the player carries an item a tap changes nothing and the sign stays open.
/// </summary>
public class TouchAction : MonoBehaviour {
	public GameObject refGO;

	void OnMouseDown () {
		if (GameObject.Find("Player").GetComponent<AgentController>().CarryingItem) return;
		refGO.GetComponent<ObjectInteractive>().Consumed();
		// Consumed forgets the sign, so it is closed here as ObjectInteractive.OnTriggerExit would.
		GameObject sign = GetComponentInParent<Action>().gameObject;
		sign.GetComponent<Action>().ActivateActions(false);
		sign.GetComponentInChildren<Collider>().enabled = false;
	}
}
