/*
 * Holds scene-wide references set in the Inspector: the interaction sign prefab, one sign material
 * per interaction kind, the message panel and a spell object. Other scripts reach it by
 * FindObjectOfType or through the _GameManager object.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    [Space(10)]
    [Header("Bubble Carrier Object")]
    public GameObject BubbleCarrier;
    [Space(10)]
    [Header("Interactive Sign Popup")]
    public GameObject InteractiveSign;
	[Space(10)]
	[Header("Materials for Interaction")]
	public Material MatPickup;
	public Material MatLocked;
	public Material MatActivate;
	public Material MatMessage;
    [Space(10)]
	[Header("Message UI System")]
	public GameObject MessageUI;
    [Space(10)]
    [Header("Phantom Spell")]
    public GameObject PhantomSpell;

  

	void Start () {
      
	
	}

	
	
}
