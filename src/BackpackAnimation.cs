/*
 * Run plays the named clip on animationObject, activates obj and then deactivates this object, all
 * before the coroutine's first yield.
 */
using UnityEngine;
using System.Collections;

public class BackpackAnimation : MonoBehaviour {

    public GameObject obj;
    public Animation animationObject;
    public AnimationClip anim;
	
	IEnumerator AnimateObject()
    {
        animationObject.GetComponent<Animation>().Play(anim.name);
        obj.SetActive(true);
        gameObject.SetActive(false);
        yield return null;
    }

    public void Run()
    {
        StartCoroutine(AnimateObject());
    }
}
