/*
 * A closed loop of waypoints for land vehicles. The waypoint objects are hidden at start, and the
 * loop can find the point nearest a transform and give the point after a given one, wrapping from
 * last to first.
 */
using UnityEngine;

public class Track : MonoBehaviour {
	public Transform[] point;
	
	public void Start() {
		foreach(Transform t in point) {
			t.gameObject.SetActive(false);
		}
	}
	
	public Transform FindNearestNode(Transform t0) {
		Transform result = null;
		// Only squared distances below one million count, so points 1000 or more units away are
		// never chosen, and null comes back if all are that far.
		int minDist = 1000000;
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
		Gizmos.color = Color.yellow;
		int i = 0;
		for(i = 0; i < point.Length - 1; i++) {
			Gizmos.DrawLine(point[i].position, point[i+1].position); 
		}
		Gizmos.DrawLine(point[i].position, point[0].position);
	}
}
