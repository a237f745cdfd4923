/*
 * A closed waypoint loop for boats, with flags that mark it as the player's or the enemy's ship
 * route. The node lookups work like Track's. Gizmos tint the loop by those flags and draw an
 * arrowhead on its first segment.
 */
using UnityEngine;

public class TrackBoat : MonoBehaviour {
	public bool ourShip;
	public bool enemyShip;
	public Transform[] point;
	
	public void Start() {
		foreach(Transform t in point) {
			t.gameObject.SetActive(false);
		}
	}
	
	public Transform FindNearestNode(Transform t0) {
		Transform result = null;
		// 9000000 * 9 is 81,000,000, so only points closer than 9000 units can be found.
		int minDist = 9000000 * 9;
		foreach(Transform t in point) {
			float d = (t.position - t0.position).sqrMagnitude;
			if(d < minDist) {
				result = t;
				minDist = (int)d;
			}
		}
		return result;
	}
	
	public Transform GetNextNode(Transform t0) {
		for(int i = 0; i < point.Length; i++) {
			if(point[i] == t0) {
				if(i == point.Length - 1)
					return point[0];
				return point[i + 1];
			}
		}
		return null;
	}

	public void OnDrawGizmos() {
		if(point == null)
			return;
		Gizmos.color = Color.blue;
		if(ourShip) {
			Gizmos.color = new Color(0,0.6f,1,1);
		}
		if(enemyShip) {
			Gizmos.color = new Color(0.5f,0,1,1);
		}
		int i = 0;
		for(i = 0; i < point.Length - 1; i++) {
			Gizmos.DrawLine(point[i].position, point[i+1].position); 
		}
		Gizmos.DrawLine(point[i].position, point[0].position);
		// Ponton
		Vector3 pos = (point[0].position + point[1].position)/2;
		// The arrowhead sits at the first segment's midpoint, a tenth of the segment long, with
		// its tip pointing toward point 1. Up is left rotated 90 degrees in the horizontal plane.
		// This needs at least two points.
		Vector3 left = (point[1].position - point[0].position) / 10;
		Vector3 up = new Vector3(left.z,left.y,-left.x);
		Gizmos.DrawLine(pos,pos - left + up);
		Gizmos.DrawLine(pos,pos - left - up);
	}
}
