/*
 * Freezes the player and opens the game manager's message panel showing the first entry of myMsg,
 * handing the whole array to its LoadMessage with messageCount 1. The panel's button is
 * non-interactable for the first 1.3 s, then enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ASMessage : MonoBehaviour {
	public GameObject GMRefMSGSystem;
	
	private int messageCount;
	public string[] myMsg;
	public bool active;
	public float startTime;

	void Start () {
		if(GMRefMSGSystem == null) 
			GMRefMSGSystem = GameObject.Find("_GameManager");

		

		if(active) {
			StartCoroutine(ShowMessage());
		}
	}

	IEnumerator ShowMessage () {

		yield return new WaitForSeconds(startTime);

		GameObject tempPlayer = GameObject.Find("Player");
        tempPlayer.GetComponent<AgentController>().WalkingAllowed = false;
        tempPlayer.GetComponent<AgentController>().StopWalking();

 
		GameObject MSGUI = GMRefMSGSystem.GetComponent<GameManager>().MessageUI;
		
		MSGUI.GetComponentInChildren<Button>().interactable = false;
		MSGUI.SetActive(true);
		// myMsg needs at least one entry; this coroutine never sets WalkingAllowed back to true.
		MSGUI.GetComponentInChildren<Text>().text = myMsg [0];
		MSGUI.GetComponentInChildren<LoadMessage>().messageCount = 1;
		MSGUI.GetComponentInChildren<LoadMessage>().myMsg = myMsg;

		yield return new WaitForSeconds(1.3f);
			MSGUI.GetComponentInChildren<Button>().interactable = true;


		yield return null;
	}

	public void Run () {
		StartCoroutine(ShowMessage());
	}
}
