/*
 * Moves a NavMeshAgent to the point clicked or tapped in the scene and marks that point with a
 * pointer object. On a left click, Update casts a ray from the main camera when WalkingAllowed is
 * true. It ignores clicks over UI and hits on colliders tagged Block, then places the pointer,
 * asks PortalManager.GetPath for a path and starts GoToDestination. Other methods let other code
 * stop, resume or warp the agent, cast a spell through CastProjectile, or turn toward a target.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Effects;
using UnityEngine.Events;

[RequireComponent(typeof(NavMeshAgent))]
public class AgentController : MonoBehaviour
{
    public GameObject pointer;
    /// <summary>
    /// Static, so only the first instance to start creates the pointer, and every later instance
    /// reuses it.
    /// </summary>
    private static GameObject pointerObj;
	private NavMeshAgent agent;
	private Vector3[] path;
	public bool CarryingItem;

	// Use this for initialization
	void Start()
	{
    
        if (!pointerObj)
        {
            pointerObj = (GameObject)Instantiate(pointer, transform.position, Quaternion.identity);
        }

		agent = GetComponent<NavMeshAgent>();
        WalkingAllowed = true;


	}

	// Update is called once per frame
	void Update()
    {
        if (Input.GetMouseButtonDown(0) && WalkingAllowed)
        {
            // Clicks (pointer -1) and touches (pointer 0) over UI never move the agent.
            if (!EventSystem.current.IsPointerOverGameObject() && !EventSystem.current.IsPointerOverGameObject(0))
            {
                 RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // A click that hits nothing is ignored, as is a hit on a collider tagged Block.
                if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag !="Block")
                {

                    // Resume undoes an earlier StopWalking, so a new click moves the agent again.
                    agent.Resume();

                    // A PointerGuide hit snaps the pointer to that collider's centre instead of to
                    // the exact hit point.
                    if (hit.collider.gameObject.tag == "PointerGuide"  )
                    {
                        pointerObj.transform.position = hit.collider.transform.position;
                    }
                    else
                    {
                        pointerObj.transform.position = hit.point;
                    }
                    pointerObj.GetComponentInChildren<Renderer>().enabled = true;
                    path = NavMeshExtension.PortalManager.GetPath(this.transform.position, pointerObj.transform.position);
                    StartCoroutine(GoToDestination(pointerObj.transform.position));
                    
                    
                }
            }
            else
            {
                Debug.Log(" over UI Currently");
            }
        }
        // While the flag is set, Update starts a new coroutine each frame, and each one makes a
        // single Slerp step at once. The turn therefore advances one step per frame until the
        // first coroutine clears the flag one second later.
        if (iamRotating)
        {
            StartCoroutine(IERotateToTarget(targ));
        }

    }

    public void CastSpell()
    {
        gameObject.GetComponent<CastProjectile>().run();

    }
    private bool iamRotating;
    private Transform targ;
    public float damping = 2.0f;
    public void RotateToTarget(Transform reftarg)
    {
       
        iamRotating = true; targ = reftarg;
    }

    IEnumerator IERotateToTarget(Transform itarget)
    {
        Vector3 direction = (itarget.position - transform.position).normalized;
        direction.y = 0;//This allows the object to only rotate on its y axis
        Quaternion LookRotate = Quaternion.LookRotation(direction);
        // For example, with damping 2 and deltaTime 0.016, t is about 0.032, so each step covers
        // roughly 3% of the remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, LookRotate, Time.deltaTime * damping);


        yield return new WaitForSeconds(1);
        iamRotating = false;
    }
    public ObjectsInPlayerRange OIPR;
    public void StopWalking()
    {
        agent.Stop();
    }
    public void ResumeWalking()
    {
        agent.Resume();
    }
    public void Warp(Vector3 pos) {
        agent.Warp(pos);

    }
    public bool WalkingAllowed;
    IEnumerator GoToDestination(Vector3 hit)
    {
        yield return new WaitForEndOfFrame();
        agent.SetDestination(hit);
        float remain = agent.remainingDistance;

        // remainingDistance is infinity while it is still unknown. The loop polls each frame until
        // the distance is finite and within stoppingDistance and the path is complete, then ends
        // with no further action.
        while (remain == float.PositiveInfinity || remain - agent.stoppingDistance > float.Epsilon || agent.pathStatus != NavMeshPathStatus.PathComplete)
        {
            remain = agent.remainingDistance;
            yield return null;
        }
        
    }

}
