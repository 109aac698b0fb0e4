using UnityEngine;

/// <summary>
/// Draws a sagging rope from this object to T1 on the LineRenderer, coloured from CS to CE.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class Catenary : MonoBehaviour {
	public Transform T1;
	public Color CS = Color.white;
	public Color CE = Color.white;

	void Update () {
		if(T1 == null) {
			return;
		}
		LineRenderer line = GetComponent<LineRenderer>();
		line.startColor = CS;
		line.endColor = CE;
		line.positionCount = 11;
		for(int i = 0; i <= 10; i++) {
			float t = i / 10f;
			Vector3 point = Vector3.Lerp(transform.position, T1.position, t);
			// The rope hangs lowest halfway, half a unit below the straight line.
			point.y -= 2f * t * (1f - t);
			line.SetPosition(i, point);
		}
	}
}
