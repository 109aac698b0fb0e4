/*
 * Keeps highlight copies of scene objects as its own children. HighlightClone adds a copy with its
 * collider and ObjectItem removed, untagged, drawn with HighlightMaterial. Removal matches on
 * name, so objects that share a name are removed together.
 */
using UnityEngine;

public class HighlightedObject : MonoBehaviour {
	public Material HighlightMaterial;
	
	public void HighlightClone(GameObject ObjectFound){
        GameObject clone = Instantiate(ObjectFound, ObjectFound.transform.position, ObjectFound.transform.rotation) as GameObject;
        clone.name = ObjectFound.name;
        Destroy(clone.GetComponent<Collider>());
       Destroy (clone.GetComponent<ObjectItem>());
       
        // Adding 0.05 per axis makes the copy slightly larger than the original; for example, a
        // scale of 1 becomes 1.05.
        clone.transform.localScale += new Vector3(0.05f, 0.05f, 0.05f);
        clone.GetComponent<Renderer>().material = HighlightMaterial;
		clone.transform.parent = gameObject.transform;
       
        clone.tag = "Untagged";
     

	}
	public void RemoveClone(GameObject ObjectFound){
		foreach (Transform ObjectChild in transform ){
			if (ObjectFound.name == ObjectChild.name){
				Destroy(ObjectChild.gameObject);
			}
		}
	}

	public void RemoveAllClones(){
		foreach (Transform ObjectChild in transform ){

				Destroy(ObjectChild.gameObject);

		}
	}
}
