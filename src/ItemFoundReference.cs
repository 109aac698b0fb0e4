/*
 * Fills a UI entry from ObjectRef's ObjectItem: the child Text shows its name field and the second
 * Image found shows its icon, while ObjectID stores an id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemFoundReference : MonoBehaviour {
    public GameObject ObjectRef;

    public int ObjectFoundID;

	public void DisplayInfo(){
		
		GetComponentInChildren<Text>().text = ObjectRef.GetComponent<ObjectItem>().name;
		Image[] mImages = GetComponentsInChildren<Image>();
		mImages[1].sprite = ObjectRef.GetComponent<ObjectItem>().itemIcon;
		
	}
    public void ObjectID (int ObjectFound){

        ObjectFoundID = ObjectFound;
    }
}
