using UnityEngine;

/// <summary>
/// One linked action of an Action: the object whose script runs, which script, and the delay that
/// overrides the script's own when positive.
/// </summary>
[System.Serializable]
public class Trigger {
	public enum ActionTypes {sequence, conditionOn, conditionOff, animation, particle, destroy, active, projectile, projRepeat, projStop, carry, message, sound};

	public GameObject actionObject;
	public ActionTypes actionType;
	public float delayTime;
}
