/*
 * Handles the player being hit by an enemy, and the respawn that follows. The first enemy contact
 * notifies PhantomSpell, stops and blocks walking, blackens _MainColor and spawns a hit effect.
 * hitPhase hides the renderer at 0.3 seconds and spawns the respawn effect at 1.5 seconds. At 2
 * seconds it restores walking, warps to resetSpawn and restores the colour saved in Start.
 * PlayerHit blocks further hits until this sequence ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectsInPlayerRange : MonoBehaviour
{

    public List<GameObject> targets = new List<GameObject>();
    public float sec = 0.1f;
    public Transform resetSpawn;
    public GameObject HitFXPrefab;
    public GameObject RespawnFXPrefab;
    public bool PlayerHit;

    public PhantomSpell PSpell;
    public Color col;

    void Start()
    {
       PSpell = FindObjectOfType<PhantomSpell>();
        // Read once at start so the colour can be restored after a hit blackens it.
        col = GetComponentInChildren<Renderer>().material.GetColor("_MainColor");
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy" && !PlayerHit)
        {
            PlayerHit = true;

            TriggeredHIT();
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Item")
        {
            // Items that leave the trigger are dropped from targets.
            targets.Remove(other.gameObject);
            ClearItems();
        }

    }
    public void SendList()
    {
    }
   
    public void ClearItems()
    {
    }

    void TriggeredHIT()
    {
        if(PSpell != null)
        {
           
                PSpell.gotHit();
        }
        GetComponentInParent<AgentController>().StopWalking();
        GetComponentInParent<AgentController>().WalkingAllowed = false;
        
        

       GetComponentInChildren<Renderer>().material.SetColor("_MainColor", Color.black);
        Instantiate(HitFXPrefab, transform.position, transform.rotation);
        StartCoroutine(hitPhase());
    }
    IEnumerator hitPhase(){
        yield return new WaitForSeconds(0.3f);
        GetComponentInChildren<Renderer>().enabled = false;
        yield return new WaitForSeconds(1.2f);
        Instantiate(RespawnFXPrefab, resetSpawn.position, resetSpawn.rotation);
        // after 2 seconds perform this block of code
        // First, make sure that we back to walking
        yield return new WaitForSeconds(0.5f);
        // Walking is resumed and allowed before Warp moves the agent to resetSpawn; the colour and
        // visibility come back only after that.
        GetComponentInParent<AgentController>().ResumeWalking();
        GetComponentInParent<AgentController>().WalkingAllowed = true;
        GetComponentInParent<AgentController>().Warp(resetSpawn.position);
        GetComponentInChildren<Renderer>().material.SetColor("_MainColor", col);
       
        GetComponentInChildren<Renderer>().enabled = true;
        PlayerHit = false;
    yield return null;
    }
}
