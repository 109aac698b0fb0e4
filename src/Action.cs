/*
 * Fires a list of linked actions when a player or player clone uses this trigger, chosen by
 * ActionType. TriggerStay fires once contact has lasted WaitFor seconds, and TriggerExit fires
 * when the tracked player and clone have both left; other types are not fired by this class's
 * trigger handlers. ActivateActions walks ActionTrigger and, for each entry, gets the matching
 * sender component on its actionObject, optionally overrides its delay, and calls Run. The
 * required TriggerTracker holds the PlayerOn and CloneOn flags shared by the stay and exit
 * handlers. Editor gizmos draw each link as a coloured line with an icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(TriggerTracker))]
public class Action : MonoBehaviour {
	
	//External - from_prefab
	//TriggerStay
	//TriggerExit
	//Return
	
	public ActionTyped ActionType;
	/// <summary>
	/// Compared as strings via ToString, so renaming a member disables its branch in the trigger
	/// handlers.
	/// </summary>
	public enum ActionTyped{External,TriggerStay,TriggerExit,Return};
	
	/// <summary>
	/// Cleared once the stay timer fires, so the action fires at most once until reset runs on
	/// exit.
	/// </summary>
	private bool timeAllowed=true;
    public bool PlayerOnly;
    public float WaitFor;
	/// <summary>
	/// Time accumulated while a player or clone stays, compared against WaitFor.
	/// </summary>
	private float timeServed = 0;
	
	public GameObject refGO;
	
    /// <summary>
    /// Each entry supplies an actionObject, an actionType and a delayTime, which ActivateActions
    /// reads.
    /// </summary>
    public List<Trigger> ActionTrigger = new List<Trigger>();
	
	//checks if the trigger type is triggerstay and finds out if some object is there. If it is, then start counting waitfor and eventually activate
	public void OnTriggerStay(Collider other) {

		if(other.tag=="Player" || other.tag=="PlayerClone") {
			if(("TriggerStay" == ActionType.ToString()))
			{
                // After the first firing timeAllowed is false, so later steps go straight to
                // setting the tracker flags.
                if (timeAllowed)
                {
                    // Time.deltaTime inside a physics callback equals the fixed timestep, so with
                    // WaitFor 1 and a 0.02 s step the action fires after roughly 50 steps of
                    // contact.
                    timeServed += Time.deltaTime;
                    if (timeServed >= WaitFor)
                    {
                        timeAllowed = false;
                        // Fires only if no player or clone was already flagged on this tracker;
                        // the flags are written just below, after the first firing.
                        if (!GetComponent<TriggerTracker>().PlayerOn && !GetComponent<TriggerTracker>().CloneOn)
                        {
                            ActivateActions(false);
                        }
                    }
                    else
                    {
                        // Still waiting: the flags are written only once the wait is served.
                        return;
                    }
                }
				// For a TriggerStay action nothing in this class clears these flags, since
				// OnTriggerExit clears them only for TriggerExit.
				if(other.tag=="PlayerClone")
					GetComponent<TriggerTracker>().CloneOn=true;
				if(other.tag=="Player")
					GetComponent<TriggerTracker>().PlayerOn=true;
			}
		}
	}
	/// <summary>
	/// Delayed variant: waits WaitFor seconds, then runs the linked actions without the exit flag.
	/// </summary>
	private IEnumerator waitingTime()
	{
		yield return new WaitForSeconds(WaitFor);
		ActivateActions(false);
		yield return null;
	}
	//Checks if there is a trigger type of triggerexit
	public void OnTriggerExit(Collider other)
	{
		  // Other action types only get the reset below.
		  if((this.ActionType.ToString() == "TriggerExit"))
        {

			// Each tag clears only its own flag, so the actions fire only when both player and
			// clone are gone.
			if(other.tag=="Player")
				GetComponent<TriggerTracker>().PlayerOn=false;
			if(other.tag=="PlayerClone")
				GetComponent<TriggerTracker>().CloneOn=false;
			if(!GetComponent<TriggerTracker>().PlayerOn && !GetComponent<TriggerTracker>().CloneOn)
				ActivateActions(true);
        }
		// Runs for every action type and for any collider leaving, restarting the stay timer.
		reset();
	}
	public void reset()
	{
		timeServed=0;
		timeAllowed=true;
	}

	//activates all linked actions
	public void ActivateActions(bool exit)
	{
        // Entries run in list order; a missing component on an actionObject throws and skips the
        // remaining entries.
        for (int e = 0; e < ActionTrigger.Count; e++)
        {
			// Matches the name of each entry's actionType; a name with no case here is only
			// logged.
			switch(ActionTrigger[e].actionType.ToString())
				{
				  case "sequence":

                    // A delayTime of zero or less leaves the sender's own seconds value unchanged.
                    if(ActionTrigger[e].delayTime>0)
                        ActionTrigger[e].actionObject.GetComponent<ASSequenceSender>().seconds = ActionTrigger[e].delayTime;
                    // On exit the sender also receives this GameObject.
                    if (exit)
                        ActionTrigger[e].actionObject.GetComponent<ASSequenceSender>().Run(true, this.gameObject);
                    else
                        ActionTrigger[e].actionObject.GetComponent<ASSequenceSender>().Run(true);
                    break;
                  // Same pattern as sequence, but on the conditional sender with true as the first
                  // argument.
                  case "conditionOn":
                    if (ActionTrigger[e].delayTime > 0)
						ActionTrigger[e].actionObject.GetComponent<ASConditionalSender>().seconds=ActionTrigger[e].delayTime;
                    if (exit)
                        ActionTrigger[e].actionObject.GetComponent<ASConditionalSender>().Run(true, this.gameObject);
                    else
                        ActionTrigger[e].actionObject.GetComponent<ASConditionalSender>().Run(true);
                    break;
                    
				  case "conditionOff":
                    if (ActionTrigger[e].delayTime > 0)
                        ActionTrigger[e].actionObject.GetComponent<ASConditionalSender>().seconds = ActionTrigger[e].delayTime;
					// Always runs with false and this GameObject, whatever the exit flag.
					ActionTrigger[e].actionObject.GetComponent<ASConditionalSender>().Run(false, this.gameObject);
				    break;
                    
				  case "animation":
					if(ActionTrigger[e].delayTime>0)
						ActionTrigger[e].actionObject.GetComponent<ASAnimation>().seconds=ActionTrigger[e].delayTime;
					if(exit)
						ActionTrigger[e].actionObject.GetComponent<ASAnimation>().Run(this.gameObject);
					else
                    	ActionTrigger[e].actionObject.GetComponent<ASAnimation>().Run();
				    break;
				  case "particle":
					if(ActionTrigger[e].delayTime>0)
						ActionTrigger[e].actionObject.GetComponent<ASParticle>().seconds=ActionTrigger[e].delayTime;
                    // particle and destroy always pass this GameObject, whatever the exit flag.
                    ActionTrigger[e].actionObject.GetComponent<ASParticle>().Run(this.gameObject);
				    break;
				  case "destroy":
                    if(ActionTrigger[e].delayTime>0)
						ActionTrigger[e].actionObject.GetComponent<ASDestroy>().seconds=ActionTrigger[e].delayTime;
                    ActionTrigger[e].actionObject.GetComponent<ASDestroy>().Run(this.gameObject);
				    break;
				  case "active":
				  	// Skipped entirely when the target object is inactive.
				  	if(ActionTrigger[e].actionObject.activeSelf)
                    {
				  		if(ActionTrigger[e].delayTime>0)
							ActionTrigger[e].actionObject.GetComponent<ASActivate>().seconds=ActionTrigger[e].delayTime;
						if(exit)
							ActionTrigger[e].actionObject.GetComponent<ASActivate>().Run(this.gameObject);
						else
                    		ActionTrigger[e].actionObject.GetComponent<ASActivate>().Run();
                    }
				    break;
				  case "projectile":
					if(ActionTrigger[e].delayTime>0)
						ActionTrigger[e].actionObject.GetComponent<ASProjectile>().seconds=ActionTrigger[e].delayTime;
                    ActionTrigger[e].actionObject.GetComponent<ASProjectile>().Run(false);
				    break;
				  // Unlike projectile, this case and the ones below never apply delayTime.
				  case "projRepeat":
					ActionTrigger[e].actionObject.GetComponent<ASProjectile>().Run(true);
				    break;
				  case "projStop":
					// Only clears the repeat field; no Run call is made.
					ActionTrigger[e].actionObject.GetComponent<ASProjectile>().repeat=false;
				    break;
					
				  case "carry":
                    ActionTrigger[e].actionObject.GetComponent<ASCarry>().Run();
                    break;
				  case "message":
                    ActionTrigger[e].actionObject.GetComponent<ASMessage>().Run();
				    break;
				  case "sound":
                    ActionTrigger[e].actionObject.GetComponent<ASSound>().Run();
				    break;
				  default:
					Debug.Log("Found Default ->"+ActionTrigger[e].actionType);
					break;
				}
        }
	}
	//displays the information in the editor regarding actions.
	void OnDrawGizmos() {
               
                // Drawn for every Action whether selected or not: a one-unit white wire cube at
                // the object.
                Gizmos.color = Color.white;
                
                Gizmos.DrawWireCube(transform.position, new Vector3 (1,1,1));
                
        }
	
	void OnDrawGizmosSelected() {
				// Icons stack upward. The line reaches 2 units up, actionPos drops back to 1, and
				// each entry adds ygrab first, so entries sit at 1.5, 2.0, 2.5 units and so on.
				Vector3 actionPos = transform.position;
				actionPos.y+= 2;
				float ygrab=0.5f;
				
				Gizmos.color = Color.white;
				Gizmos.DrawLine(transform.position,actionPos);
				actionPos.y-=1;
				
				foreach(Trigger myactions in ActionTrigger)
				{
					string mytype = myactions.actionType.ToString();
					// Entries with no actionObject, like unknown types, get only the default icon,
					// so the stack spacing stays the same.
					if(myactions.actionObject != null)
					{

						switch(mytype)
						{
							case "sequence":
								actionPos.y+=ygrab;
							 	// targPos is declared in this first case and reused by the others,
							 	// since all switch sections share one scope.
							 	Vector3 targPos = myactions.actionObject.transform.position;
								// Each link is drawn as an elbow: up to 5 units above the target,
								// then straight down, ending in a wire sphere of radius 0.5.
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.white);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.white);
								drawselection(myactions.actionObject.transform.position,Color.white);
								// DrawIcon looks the file name up in the project's Gizmos folder;
								// true lets the icon scale with distance.
								Gizmos.DrawIcon(actionPos, "sequence.png",true);
								break;
							case "conditionOff":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.green);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.green);
								drawselection(myactions.actionObject.transform.position,Color.green);
								Gizmos.DrawIcon(actionPos, "ConditionalOff.png",true);
								break;
							case "conditionOn":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.green);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.green);
								drawselection(myactions.actionObject.transform.position,Color.green);
								Gizmos.DrawIcon(actionPos, "Conditional.png",true);
								break;
							case "animation":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.blue);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.blue);
								drawselection(myactions.actionObject.transform.position,Color.blue);
								Gizmos.DrawIcon(actionPos, "Animation.png",true);
								break;
							case "active":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.green);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.green);
								drawselection(myactions.actionObject.transform.position,Color.green);
								Gizmos.DrawIcon(actionPos, "Active.png",true);
								break;
							case "destroy":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.red);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.red);
								drawselection(myactions.actionObject.transform.position,Color.red);
								Gizmos.DrawIcon(actionPos, "Destroy.png",true);
								break;
							case "particle":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.magenta);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.magenta);
								drawselection(myactions.actionObject.transform.position,Color.magenta);
								Gizmos.DrawIcon(actionPos, "Particle.png",true);
								break;
							case "sound":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.yellow);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.yellow);
								drawselection(myactions.actionObject.transform.position,Color.yellow);
								Gizmos.DrawIcon(actionPos, "Audio.png",true);
								break;
							case "projectile":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.yellow);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.yellow);
								drawselection(myactions.actionObject.transform.position,Color.yellow);
								Gizmos.DrawIcon(actionPos, "Projectile.png",true);
								break;
							case "projRepeat":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.yellow);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.yellow);
								drawselection(myactions.actionObject.transform.position,Color.yellow);
								Gizmos.DrawIcon(actionPos, "Projectile.png",true);
								break;
							case "projStop":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.yellow);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.yellow);
								drawselection(myactions.actionObject.transform.position,Color.yellow);
								Gizmos.DrawIcon(actionPos, "Projectile.png",true);
								break;
							case "carry":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.blue);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.blue);
								drawselection(myactions.actionObject.transform.position,Color.blue);
								Gizmos.DrawIcon(actionPos, "Carry.png",true);
								break;
							case "message":
								actionPos.y+=ygrab;
							 	targPos = myactions.actionObject.transform.position;
								targPos.y+=5;
								drawlinetoprefab(actionPos,targPos,Color.green);
								drawlinetoprefab(targPos,myactions.actionObject.transform.position,Color.green);
								drawselection(myactions.actionObject.transform.position,Color.green);
								Gizmos.DrawIcon(actionPos, "Message.png",true);
								break;
							default:
								actionPos.y+=ygrab;
								Gizmos.DrawIcon(actionPos, "default.png",true);
								break;
						}
					}
					else
					{
					actionPos.y+=ygrab;
					Gizmos.DrawIcon(actionPos, "default.png",true);
					}

				}
                
        }
	void drawlinetoprefab(Vector3 mypos, Vector3 objpos, Color col)
	{
		// Leaves Gizmos.color set, so later draws without their own color use it.
		Gizmos.color = col;
		Gizmos.DrawLine(mypos,objpos);
	}
	void drawselection(Vector3 mypos, Color col)
	{
		Gizmos.color = col;
		Gizmos.DrawWireSphere(mypos,0.5f);
	}
}
