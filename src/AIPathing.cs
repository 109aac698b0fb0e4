/*
 * Moves an agent between waypoints. Update walks it forward and turns it toward Target until it is
 * within distanceCheck. Then findOpenSpot picks the next free PositionChoice linked from the
 * current one: a random non-priority spot first, otherwise a priority spot. The Wait flag stops
 * movement; findOpenSpot sets it, and WaitAction clears it after a stomp lasting WaitTime, or at
 * once if the player was found or the spot is a Nest. Contact with a player or clone switches to
 * runSpeed for runfor seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Time = UnityEngine.Time;
public class AIPathing : MonoBehaviour {
	
	public Animator anim;
    #region Publics
    public Material MatNormal;
    public Material Matok;
    public Material MatOccu;
	/// <summary>
	/// Indexed by pathcount, so each PositionChoice's myValue must equal its own index in this
	/// list.
	/// </summary>
	public List<PositionChoice> Paths = new List<PositionChoice>();
	[Header("Speed")][Space(10)]
	public float walkSpeed=2;
	public float runSpeed=4;
	public float runfor=2;
	public float WaitTime=2;
	float speed;
	
	[Space(10)][Header("___________")]
	
	public string myposition;
	public Transform Target;
	public float RotationSpeed;
	public float distanceCheck;
	
	[Header("Waiting Allowed?")][Space(10)]
	Quaternion _lookRotation;
	Vector3 _direction;

	public bool WaitifCornered;
	/// <summary>
	/// While true, Update neither moves nor chooses. Only WaitAction in this class sets it back to
	/// false, so a dead end with no choices leaves the agent stopped.
	/// </summary>
	bool Wait;
	/// <summary>
	/// Last target reached, so a priority target's actions fire once per arrival rather than every
	/// frame.
	/// </summary>
	Transform arrivedAt;
	public bool PlayerFound;
	public int pathcount;

	[Space(10)][Header("Prefab for camping")]
	public Transform SpawnedLocation;
	public GameObject ActionPrefab;
	
	public GameObject prior;
	#endregion
	// Use this for initialization
	void Start () {
        speed = walkSpeed;
		pathcount=Target.gameObject.GetComponent<PositionChoice>().myValue;

		
	}
	
	void OnTriggerStay(Collider col)
	{
		if(col.tag == "Player" || col.tag=="PlayerClone")
		{
            speed = runSpeed;
            // OnTriggerStay runs every physics step while the colliders overlap, so a new timer
            // starts each step. Each timer drops back to walkSpeed and clears PlayerFound runfor
            // seconds after it began.
            StartCoroutine(speedChange());
            PlayerFound = true;
		}

	}
	IEnumerator speedChange()
	{
		yield return new WaitForSeconds(runfor);
        speed=walkSpeed;
		PlayerFound=false;
		yield return null;
	}
	void findOpenSpot()
	{
		prior = null;
		// Checks the current Target's choices but iterates Paths[pathcount]; the two agree only
		// while myValue matches the list index.
		if(Target.GetComponent<PositionChoice>().Choice.Length>0)
		{
	
		List<GameObject> options = new List<GameObject>();
		
        for (int j = 0; j < Paths[pathcount].GetComponent<PositionChoice>().Choice.Length; j++)
        {
			GameObject go = Paths[pathcount].GetComponent<PositionChoice>().Choice[j];
            if (go.GetComponent<PositionChoice>().Occupied)
				continue;
			if(go.GetComponent<PositionChoice>().Priority==true)
            {
				// Priority spots are held back; when several are free, the last one in Choice
				// order is kept.
				prior = go;
				continue;
            }
            options.Add(go);
        }
        if (options.Count > 0)
        {
            // Integer Random.Range excludes the upper bound, so with 3 options the index is 0, 1
            // or 2.
            GameObject selected = options[Random.Range(0, options.Count)];
                Target = selected.transform;
            pathcount = selected.GetComponent<PositionChoice>().myValue;
            Wait = true;
            StartCoroutine(WaitAction(false));

        }
		else if(prior!=null)
		{
            Target = prior.transform;
            pathcount = prior.GetComponent<PositionChoice>().myValue;
            Wait = true;
            StartCoroutine(WaitAction(false));
		}
        else
        {
            if (WaitifCornered)
                Wait = true;
        }
		}
        else
        {
            Wait = true;
        }
	}
	
	IEnumerator WaitAction(bool cond)
	{
		// Checks the newly chosen Target, since findOpenSpot assigns it before starting this
		// coroutine.
		if(!PlayerFound && !Target.GetComponent<PositionChoice>().Nest)
        {
            if (cond)
            {
                Target.GetComponent<Action>().ActivateActions(false);
            }
            else
            {
                anim.SetBool("Stomp", true);
                ParticleSpawn();
                yield return new WaitForSeconds(WaitTime);
                anim.SetBool("Stomp", false);
                Wait = false;
            }
        }
		else
        {
            if (cond)
            {
                Target.GetComponent<Action>().ActivateActions(false);
            }
            Wait =false;
        }
	  yield return null;
	}
	IEnumerator matnormalized()
	{
		yield return new WaitForSeconds(2f);
		for(int i=0;i<Paths.Count;i++)
		{
			Paths[i].GetComponent<Renderer>().material=MatNormal;
		}
		yield return null;												
	}
	
	// Update is called once per frame
	void Update () {
        if (!Wait)
        {
            // Walks while the distance is at least distanceCheck. For example, with distanceCheck
            // 0.5 a distance of 3 keeps walking, while 0.4 counts as arrival.
            if (distanceCheck <= Vector3.Distance(transform.position, Target.position) && !Wait)
            {
                walking();
                rotateto();
            }
            else
            {
                if (WaitifCornered) 
				{Wait = true;}
				// A priority target fires its own Action once on arrival, before the next spot is chosen.
				if(Target.GetComponent<PositionChoice>().Priority==true && arrivedAt!=Target)
				{StartCoroutine(WaitAction(true));}
				arrivedAt=Target;

					findOpenSpot();
            }
        }
	}
	IEnumerator Walkto()
	{
		while (distanceCheck <= Vector3.Distance(transform.position, Target.position)) {
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
			yield return null;
		}
		yield return null;
	}
	void walking()
	{
		// Moves along the agent's own forward axis, not straight at the target; rotateto steers it
		// there.
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
	void rotateto()
	{
		
		_direction = (Target.position - transform.position).normalized;
		
		//create the rotation we need to be in to look at the target
		_lookRotation = Quaternion.LookRotation(_direction);
		
		// rotate us over time according to speed until we are in the required rotation
		transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * RotationSpeed);
		
	}
	void ParticleSpawn()
	{
		Instantiate(ActionPrefab,SpawnedLocation.position,SpawnedLocation.rotation);
	}
}
