/*
 * Shows ObjectAlert, waits 0.3 s, spawns Projectile at spawnlocation and hides the alert; with
 * repeat set this loops every 0.3 s plus seconds, 0.4 s by default, until repeat becomes false.
 */
using UnityEngine;
using System.Collections;
public class ASProjectile : MonoBehaviour  {
	public GameObject Projectile;
	public Transform spawnlocation;
	public GameObject ObjectAlert;
	public bool active;
	public bool repeat;
	public float seconds = 0.1f;
	public float startsec = 0.1f;

	void Start () {
		if(active) {
			StartCoroutine(ShootObject(seconds));
		}
	}

	IEnumerator ShootObject (float sec) {
		yield return new WaitForSeconds(startsec);
		if(repeat == true) {
			while(repeat == true){
				ObjectAlert.SetActive(true);
				yield return new WaitForSeconds(.3f);
				projectile();
				yield return new WaitForSeconds(sec);
			}
		} else {
			ObjectAlert.SetActive(true);
				yield return new WaitForSeconds(.3f);
			projectile();
		}
		
	}

	/// <summary>
	/// Each call starts a new coroutine, so Run(false) ends a running loop after its current cycle
	/// and also fires one more shot.
	/// </summary>
	public void Run (bool rep) {
		repeat = rep;
		StartCoroutine(ShootObject(seconds));
	}

	void projectile () {
		Instantiate(Projectile, spawnlocation.position, spawnlocation.rotation);
		ObjectAlert.SetActive(false);
	}

}
