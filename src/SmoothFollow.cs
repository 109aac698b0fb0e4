using UnityEngine;

/// <summary>
/// While ActiveOn, eases this object towards Target every frame.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public Transform Target;
	public bool ActiveOn;

	void Update () {
		if(ActiveOn && Target != null) {
			// Covers a third of the remaining way in a tenth of a second.
			transform.position = Vector3.Lerp(transform.position, Target.position, Time.deltaTime * 3f);
		}
	}
}
