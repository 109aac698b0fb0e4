using UnityEngine;

/// <summary>
/// Fires the projectile prefab from the spawn location, as ASProjectile does.
/// </summary>
public class CastProjectile : MonoBehaviour {
	public GameObject Projectile;
	public Transform spawnlocation;

	public void run () {
		Instantiate(Projectile, spawnlocation.position, spawnlocation.rotation);
	}
}
