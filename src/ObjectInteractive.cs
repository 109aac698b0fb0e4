/*
 * Makes a scene object interactive while the player stands in its trigger. A KeyActive object
 * whose key matches the player's carried bubble key takes the carried item, fires its actions and
 * is consumed. Otherwise, the first stay spawns a sign at Ovector, coloured by item type, and
 * highlights Item; leaving the trigger disables that sign. Consumed performs the interaction, and
 * for repeatable types Reactive lets a new sign appear after waitTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ObjectInteractive : MonoBehaviour {


	public GameObject GMRefIntObj;
	public HighlightedObject ObjectHighlighter;
	public GameObject Item;
    public Vector3 Ovector;
    public string naming;
	[Multiline]
	public string[] itemdesc;
	public string key;
	public enum ButtonChoices { YesNo, OK, KeyOK, Return};
	public enum ItemType { Message, KeyActive, Activates, RepeatActive, Carry};
	public ItemType itemType;
	private int messagecount = 0 ;
	public bool RepeatMsg=false;


    /// <summary>
    /// Delay before Reactive allows a new sign for RepeatActive, Message and KeyActive objects.
    /// </summary>
    public float waitTime = 1.0f;
    public bool consumed;
    private bool prefabCloned;
    private GameObject refIntObj;
    private GameObject player;


    static Dictionary<string, int> ei;

    public ObjectInteractive(string newName, string[] newItemdesc,string newKey,ItemType newType) { // constructor
        naming = newName;
        itemdesc = newItemdesc;
        key = newKey;
		itemType= newType;
        consumed = false;
    }
    // Use this for initialization
    void Start () {
        // A zero Ovector counts as unset, so the sign spawns at this object's own position.
        if (Ovector.x == 0 && Ovector.y ==0  && Ovector.z == 0){

            Ovector = transform.position;
        }
      
        if (GMRefIntObj == null)
        {
            GMRefIntObj = GameObject.Find("_GameManager");

        }
        if (player == null)
        {
            player = GameObject.Find("Player");

        }
    }

    public void OnTriggerStay (Collider other){

        if (!consumed && other.tag == "Player")
        {
            string myType = itemType.ToString();
            // key actiavtion
            if (myType == "KeyActive" && other.transform.parent.GetChild(0).GetComponent<BubbleKey>().bubkey != string.Empty)
            {
                GameObject refBub = other.transform.parent.GetChild(0).GetComponent<BubbleKey>().refBub;
                if (other.transform.parent.GetChild(0).GetComponent<BubbleKey>().bubkey == key)
                {

                    // critical for the keys being given to the proper objects to track movement and not one after another
                    player.GetComponent<AgentController>().CarryingItem = false;
                    consumed = true;
                    // Changing the key, as well as setting consumed, keeps this object from
                    // matching again.
                    key = "used";
                    //found a partner
                    refBub.transform.GetChild(0).GetComponent<SmoothFollow>().Target = gameObject.transform;
                    refBub.transform.GetChild(0).GetComponent<SmoothFollow>().ActiveOn = true;

                    // Must run before SetParent, because after the child is reparented GetChild(0)
                    // would return a different child or fail.
                    refBub.transform.GetChild(0).GetComponent<Action>().ActivateActions(false);
                    refBub.transform.GetChild(0).SetParent(GMRefIntObj.transform);
                    refBub.GetComponent<Action>().ActivateActions(false);
                    MatchFoundAction();
                return;
                }
            }
            // OnTriggerStay fires every physics step, so this flag limits each visit to one sign
            // and one highlight; it is cleared by exit or by Reactive.
            if (!prefabCloned)
            {
                makeInteractableOption();
                prefabCloned = true; 
                ObjectHighlighter.HighlightClone(Item);
            }

        }
    }
    void MatchFoundAction(){
		GetComponent<Action> ().ActivateActions (false);
    }
    public void OnTriggerExit(Collider other)
    {
       
        // Consumed sets refIntObj to null, so leaving afterwards does nothing. For Activates and
        // Carry, prefabCloned then stays true and no new sign appears.
        if (refIntObj != null && other.tag == "Player" && prefabCloned) {
            prefabCloned = false;

               // The sign is not destroyed here; only its actions and its first collider are
               // turned off.
               refIntObj.GetComponent<Action>().ActivateActions(false);
            refIntObj.GetComponentInChildren<Collider>().enabled = false;
            ObjectHighlighter.RemoveClone(Item);

        }
    }
    public void Consumed(){

		string myType = itemType.ToString ();
		// Nothing happens while the player carries an item.
		if (!player.GetComponent<AgentController> ().CarryingItem) {

			if (myType == "Activates" || myType == "RepeatActive" || myType == "Carry") {
				//critical to keep all items active and roam around the scene to remain active
				GetComponent<Action> ().ActivateActions (false);

			}
			// The first line is shown here, and LoadMessage continues from index 1. The panel's
			// button stays disabled for 1.3 seconds while walking is stopped.
			if (myType == "Message" || myType == "KeyActive") {
				GameObject MSGUI = GMRefIntObj.GetComponent<GameManager> ().MessageUI;
				MSGUI.GetComponentInChildren<Button> ().interactable = false;
				MSGUI.SetActive (true);
				MSGUI.GetComponentInChildren<Text> ().text = itemdesc [0];
				MSGUI.GetComponentInChildren<LoadMessage> ().messageCount = 1;
				MSGUI.GetComponentInChildren<LoadMessage> ().myMsg = itemdesc;
				StartCoroutine (delayMsgbutton (MSGUI));

				GameObject myPlayer = GameObject.Find ("Player");
				myPlayer.GetComponent<AgentController> ().WalkingAllowed = false;
				// stop walking to finish the message
				myPlayer.GetComponent<AgentController> ().StopWalking ();
				// KeyActive actions fire only on a key match in OnTriggerStay, not here.
				if (GetComponent<Action>() != null && myType != "KeyActive") {
					GetComponent<Action> ().ActivateActions (false);
				}
			}

			ObjectHighlighter.RemoveClone (Item);
			// reset our reference
			refIntObj = null;

			if (myType == "RepeatActive" || myType == "Message" || myType == "KeyActive") {
				StartCoroutine (Reactive ());

			}
		}
    }
	private IEnumerator delayMsgbutton (GameObject MSGUI){
		yield return new WaitForSeconds (1.3f);
		MSGUI.GetComponentInChildren<Button> ().interactable = true;

		yield return null;
	}
    private IEnumerator Reactive() {

		yield return new WaitForSeconds(waitTime);
        prefabCloned= false;
        yield return null;
    }
    void makeInteractableOption()
    {
       

		// The sign's TouchAction refGO points back to this object, and its colour is set on the
		// grandchild's renderer.
		GameObject clone = Instantiate(GMRefIntObj.GetComponent<GameManager>().InteractiveSign, Ovector, Quaternion.identity) as GameObject;
        
			clone.GetComponentInChildren<TouchAction> ().refGO = gameObject;
			string myType = itemType.ToString ();
		switch (myType) {

		case "Message":
			// orange
			clone.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material = GMRefIntObj.GetComponent<GameManager>().MatMessage;
		
			break;
		case "KeyActive":
			// red
			clone.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material = GMRefIntObj.GetComponent<GameManager>().MatLocked;
		
			break;
		case "Activates":
			//green
			clone.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material = GMRefIntObj.GetComponent<GameManager>().MatActivate;

			break;
		case "RepeatActive":
			clone.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material = GMRefIntObj.GetComponent<GameManager>().MatActivate;
		
			break;
		// Carry shows the pickup material when the player's hands are free and the locked material
		// when the player is already carrying something.
		case "Carry":
			if (!player.GetComponent<AgentController> ().CarryingItem) {
					clone.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material = GMRefIntObj.GetComponent<GameManager>().MatPickup;

			} else {
					clone.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material = GMRefIntObj.GetComponent<GameManager>().MatLocked;

			}
			break;
		}

        refIntObj = clone;
    }

}
