/*
 * A slot whose item is its first child, or null when it has none; it also stores a key and a found
 * flag.
 */
using UnityEngine;

public class ItemSlot : MonoBehaviour {
	public GameObject item
	{
		get
		{
			if(transform.childCount > 0)
			{
				return transform.GetChild(0).gameObject;
			}
			return null;
		}
	}
    public string key;
    public bool KeyFound;

}
