/*
 * Plain data for an inventory item: a display name, description, question, icon, keys, item type
 * and button choice. The name field hides the inherited object name, so code that reads name
 * through an ObjectItem reference gets this field.
 */
using UnityEngine;

public class ObjectItem : MonoBehaviour {



    public string name;
	[Multiline]
    public string itemdesc;
    public string itemQuestion;
    public Sprite itemIcon;
    public string[] key;
	public enum ButtonChoices { YesNo, OK, KeyOK, Return};
	public enum ItemType { NonConsumable, Consumable, Activates, RepeatActive};
	public ItemType itemType;
	public ButtonChoices btnChoice;
    public bool consumed;
  
    public ObjectItem(string newName, string newItemdesc, string newItemQ,string[] newKey, ItemType newType, ButtonChoices newbtnChoice) { // constructor
        name = newName;
        itemdesc = newItemdesc;
        itemQuestion = newItemQ;
        key = newKey;
		itemType= newType;
		btnChoice = newbtnChoice;
        consumed = false;
    }
    // Use this for initialization
    void Start () {
	
	}
	


}
