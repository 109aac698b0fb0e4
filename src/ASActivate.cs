/*
 * After a delay of seconds, turns on every non-null object in prefabON and turns off every
 * non-null object in prefabOFF. The switch is scheduled at Start when active is true, or whenever
 * Run is called. If refer is set, its TriggerTracker must report neither PlayerOn nor CloneOn when
 * the delay ends, otherwise nothing changes. Without refer the switch always happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ASActivate : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // When active is false, Start does nothing and the switch waits for a Run call.
        if (active == true)
        {
            StartCoroutine(ActiveObject(seconds));
        }
	}
	public GameObject[] prefabON;
    public GameObject[] prefabOFF;

    public bool active;
    public GameObject refer;
    /// <summary>
    /// refer is read after the wait, so the tracker's state at the end of the delay decides; the
    /// reference object must carry a TriggerTracker.
    /// </summary>
    IEnumerator ActiveObject(float sec)
    {
        yield return new WaitForSeconds(sec);
        if (refer != null)
        {
            if (!refer.GetComponent<TriggerTracker>().PlayerOn && !refer.GetComponent<TriggerTracker>().CloneOn)
            {
                if (prefabON.Length > 0)
                {
                    for (int i = 0; i < prefabON.Length; i++)
                    {
                        if (prefabON[i] != null)
                        {
                            prefabON[i].SetActive(true);
                        }
                    }
                }
                if (prefabOFF.Length > 0)
                {
                    for (int i = 0; i < prefabOFF.Length; i++)
                    {
                        if (prefabOFF[i] != null)
                        {
                            prefabOFF[i].SetActive(false);
                        }
                    }
                }

            }
        }
        else
        {
            // With no reference object, both lists are applied with no condition.
            if (prefabON.Length > 0)
            {
                for (int i = 0; i < prefabON.Length; i++)
                {
                    if (prefabON[i] != null)
                    {
                        prefabON[i].SetActive(true);
                    }
                }
            }
            if (prefabOFF.Length > 0)
            {
                for (int i = 0; i < prefabOFF.Length; i++)
                {
                    if (prefabOFF[i] != null)
                    {
                        prefabOFF[i].SetActive(false);
                    }
                }
            }
        }
        yield return null;
    }
    public float seconds = 0.1f;
    /// <summary>
    /// Each call starts a separate coroutine, so overlapping calls each apply the lists after their
    /// own delay.
    /// </summary>
    public void Run(GameObject refee)
    {
        refer = refee;
        StartCoroutine(ActiveObject(seconds));
    }
    public void Run()
    {
        StartCoroutine(ActiveObject(seconds));  
    }
}
