using UnityEngine;

/// <summary>
/// The phantom spell: a hit on the player or on one of its clones ends it, taking away every clone
/// still out.
/// </summary>
public class PhantomSpell : MonoBehaviour {

	public void gotHit () {
		endSpell();
	}

	public void cloneGotHit () {
		endSpell();
	}

	void endSpell () {
		foreach(CloneTrigger clone in FindObjectsOfType(typeof(CloneTrigger))) {
			if(!clone.iGotHit) {
				clone.remove();
			}
		}
	}
}
