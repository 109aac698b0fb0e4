using UnityEngine;

/// <summary>
/// A waypoint of an enemy's path. myValue is its index in the enemy's Paths; Choice holds the
/// waypoints reachable from here.
/// </summary>
public class PositionChoice : MonoBehaviour {
	public int myValue;
	public GameObject[] Choice;
	public bool Occupied;
	public bool Priority;
	public bool Nest;
}
