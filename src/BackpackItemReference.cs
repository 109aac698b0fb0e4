/*
 * Holds a name, an item object and a key string; the constructor sets the item and the key.
 */
using UnityEngine;

public class BackpackItemReference : MonoBehaviour {

    public string myName;
    public GameObject myItem;
    public string myKeyReference;
	
	public BackpackItemReference(GameObject myNewItem, string newMyKeyReference)
    {
        myItem = myNewItem;
        myKeyReference = newMyKeyReference;
    }


}
