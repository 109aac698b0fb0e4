/*
 * Makes the player carry this object by flagging the player's AgentController and spawning the
 * game manager's BubbleCarrier at spawnlocation. The bubble follows the player, its Catenary is
 * anchored to the player's PlayerHook child, and CarryObj is parented under the bubble's first
 * child. Start fills missing references by name lookup before CarryObject uses them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ASCarry : MonoBehaviour {
	public GameObject GMRefBubbleObj;
	public GameObject CarryObj;
	public Transform spawnlocation;
	public Transform playerRef;
	private Transform playerHook;
	public bool active;
	public float seconds = 0.1f;

	void Start () {
		if(playerRef == null) 
			playerRef = GameObject.Find("Player").transform;
		
		if(GMRefBubbleObj == null)
			GMRefBubbleObj = GameObject.Find("_GameManager");
		

		if(spawnlocation == null) {
			spawnlocation = transform;
		}

		// Only direct children are searched; if several are named PlayerHook the last one wins,
		// and if none is, playerHook stays null.
		foreach (Transform _child in playerRef) {
	    	if (_child.name == "PlayerHook") {
	    		playerHook = _child;
	    	}
		}

		if(active) {
			StartCoroutine(CarryObject());
		}
	}

	IEnumerator CarryObject () {
		playerRef.GetComponent<AgentController>().CarryingItem = true;

		GameObject Bubble = (GameObject)Instantiate(GMRefBubbleObj.GetComponent<GameManager>().BubbleCarrier, spawnlocation.position, spawnlocation.rotation);
		Bubble.GetComponent<SmoothFollow>().Target = playerRef;
		Bubble.GetComponent<Catenary>().T1 = playerHook;
		Bubble.GetComponent<Catenary>().CS.a = 0;
		Bubble.GetComponent<Catenary>().CE.a = 0;
		CarryObj.transform.SetParent(Bubble.transform.GetChild(0));
		CarryObj.transform.localPosition = new Vector3 (0f, 0f, 0f);

		// store quest key from prefab instance
		if (GetComponent<ObjectInteractive>().key != string.Empty) {
			playerRef.GetChild(0).GetComponent<BubbleKey>().bubkey = GetComponent<ObjectInteractive>().key;
			playerRef.GetChild(0).GetComponent<BubbleKey>().refBub = Bubble;
		}

		// The a fields of CS and CE start at 0 and rise by 0.025 every 0.05 s for 42 steps, ending
		// at 1.05 after about 2.1 s.
		for(int i = 0; i < 42; i++) {
		yield return new WaitForSeconds(0.05f);
			Bubble.GetComponent<Catenary>().CS.a += 0.025f;
			Bubble.GetComponent<Catenary>().CE.a += 0.025f;
		}


		yield return null;
	}

	public void Run () {
		StartCoroutine(CarryObject());
	}

}
