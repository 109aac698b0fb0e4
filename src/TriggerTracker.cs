using UnityEngine;

/// <summary>
/// Records whether the player or its clone is standing on this trigger.
/// </summary>
public class TriggerTracker : MonoBehaviour {
	public bool PlayerOn;
	public bool CloneOn;
}
