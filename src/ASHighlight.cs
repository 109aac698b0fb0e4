/*
 * Makes a highlighted copy of each object in prefabHighlight at the original's position and
 * rotation, slightly enlarged and given highlightMaterial, leaving the originals unchanged.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ASHighlight : MonoBehaviour {
	public GameObject[] prefabHighlight;
	public Material highlightMaterial;
	public bool active;
	public float seconds = 0.1f;

	void Start () {
		if(active) {
			StartCoroutine(ActiveObject(seconds));
		}
	}

	IEnumerator ActiveObject (float sec) {
		yield return new WaitForSeconds(sec);

			
		if(prefabHighlight.Length != 0) {
			for(int i = 0; i < prefabHighlight.Length; i++) {
				// The 0.05 is added to each axis, so a scale of 1 becomes 1.05; every run adds a
				// fresh set of copies, and each source needs a Renderer.
				GameObject ObjectiveHighlight = (GameObject)Instantiate(prefabHighlight[i], prefabHighlight[i].transform.position, prefabHighlight[i].transform.rotation);

				// removes the (Clone) from Instantiates
				ObjectiveHighlight.name = prefabHighlight[i].name;

				// scale up
				ObjectiveHighlight.transform.localScale += new Vector3(0.05f, 0.05f, 0.05f);
				
				// assign highlight shader
				ObjectiveHighlight.GetComponent<Renderer>().material = highlightMaterial;
			}
		}
	}

	public void Run () {
		StartCoroutine(ActiveObject(seconds));
	}
}
