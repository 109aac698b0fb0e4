/*
 * Controls one phantom clone from spawn to removal. Start runs a lifetime timer and, when
 * setPositions holds points, a walk that moves CloneParent along them. The iGotHit flag is shared
 * by every path: an enemy touch or remove() sets it, which stops later walk segments and keeps the
 * timer from spinning the clone out a second time. Removal spawns a hit effect, runs the spin-out
 * components and turns the collider off 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloneTrigger : MonoBehaviour {

    public GameObject CloneParent;
    public bool iGotHit;
    private Animator animobject;
    public GameObject OnHitParticlePrefab;
    public float PhantomWalkSpeed;
    public float seconds = 0.1f;
    public bool endWait;
    public List<Vector3> setPositions = new List<Vector3>();
    public PhantomSpell pSpell;

    void Start ()
    {
        pSpell = FindObjectOfType<PhantomSpell>();
        animobject = GetComponentInChildren<Animator>();
        StartCoroutine(CloneLife(seconds));
        if (setPositions.Count > 0)
        {
            StartCoroutine(walkTheClone());
        }

    }
    /// <summary>
    /// After sec seconds, runs the same spin-out as removeClone, but without the hit particle or
    /// the collider shutdown.
    /// </summary>
    IEnumerator CloneLife(float sec)
    {
        yield return new WaitForSeconds(sec);
        // could have already been run, don;t interrupt it
        if (!iGotHit)
        {
            animobject.Play("spinOut");
            GetComponent<ASAnimation>().Run();
            GetComponent<ASParticle>().Run();
            GetComponent<ASDestroy>().Run();
        }
        yield return null;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy" && !iGotHit)
        {
            iGotHit = true;
            pSpell.cloneGotHit();
            removeClone();
        }
    }
    /// <summary>
    /// Waits one second, then slides CloneParent from each point toward the next. A hit from
    /// OnTriggerEnter does not stop the segment in progress; it only skips the segments after it,
    /// while remove() ends the walk at once through StopAllCoroutines.
    /// </summary>
    IEnumerator walkTheClone()
    {
        yield return new WaitForSeconds(1.0f);
        float damping = 5.0f;
        int count = 0;
        float distance = 1.0f;
        foreach (Vector3 setPosition in setPositions)
        {
            // if i didnt get hit up the walkup
			if (!iGotHit) {
			
				float i = 0f;
				// PhantomWalkSpeed is the time per segment, not a speed: with 2, irate is 0.5 and
				// i reaches 1 after about 2 seconds of frames.
				float irate = 1f / PhantomWalkSpeed;

				count++;
				while (i < 1f) {
					i += Time.deltaTime * irate;
					// For the last point, count equals the list size, so nothing moves and the
					// loop only waits out its time.
					if (setPositions.Count > count) {
						CloneParent.transform.position = Vector3.Lerp (setPosition, setPositions [count], i);
						Vector3 direction = (setPositions [count] - setPosition).normalized;
						if ((count + 1) != setPositions.Count) {
							distance = Vector3.Distance (setPosition, setPositions [count]);

						} else {
							// minus tolerance
							if (CloneParent.transform.position.x < setPosition.x + 2f) {
								if (CloneParent.transform.position.x > setPosition.x - 2f) {
									if (CloneParent.transform.position.y < setPosition.y + 2f) {
										if (CloneParent.transform.position.y > setPosition.y - 2f) {
											distance = 0f;
										}
									}
								}
							}

						}
						if (distance < 0.5f) {
							animobject.Play ("Idle");
						} else {
							animobject.Play ("Run");

						}

						// Clearing y limits the turn to yaw, and the zero check avoids
						// LookRotation on two equal points.
						direction.y = 0;
						if (!direction.Equals(Vector3.zero)) {
							
							Quaternion LookRotate = Quaternion.LookRotation (direction);
							CloneParent.transform.rotation = Quaternion.Slerp (CloneParent.transform.rotation, LookRotate, Time.deltaTime * damping);
						}
					}
					yield return new WaitForEndOfFrame ();
			
				}
			}
        }

        yield return null;
    }

    public void remove()
    {
        iGotHit = true;
        // just removes thw clone
        StopAllCoroutines();

        removeClone();
    }
    private void removeClone()
    {
        // this one will run on its own 
        Instantiate(OnHitParticlePrefab, transform.position, transform.rotation);
        animobject = GetComponentInChildren<Animator>();
        animobject.Play("spinOut");
        GetComponent<ASAnimation>().Run();
        GetComponent<ASParticle>().Run();
        GetComponent<ASDestroy>().Run();

        // Started after StopAllCoroutines in remove(), so this timer still runs.
        StartCoroutine(RemoveCollider(0.3f));
    }
    IEnumerator RemoveCollider(float sec)
    {
        yield return new WaitForSeconds(sec);
        GetComponent<Collider>().enabled = false;
        yield return null;
    }
}
