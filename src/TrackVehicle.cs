/*
 * Drives an object around a Track loop. Without an assigned track it takes the first one found, or
 * removes itself if there is none. It then heads for the node after the nearest one and steers
 * toward it on the horizontal plane at a fixed forward speed.
 */
using UnityEngine;

public class TrackVehicle : MonoBehaviour {
	public Track track;
	public Transform node;
	
	public float speed = 10;
	public float turnSpeed = 90;

	public void Start() {
		if(track == null) {
			Track[] t = (Track[])FindObjectsOfType(typeof(Track));
			if(t != null && t.Length > 0) {
				this.track = t[0];
			}
			else {
				Destroy(this);
				return;
			}
		}
		node = track.GetNextNode(track.FindNearestNode(transform));
	}
	
	public void Update() {
		if(node == null)
			return;

		Vector3 v = node.position - transform.position;
		v.y = 0;
		float d = v.magnitude;
		// Within 7 units the target moves to the next node, so the vehicle keeps circling and
		// never stops.
		if(d < 7) {
			node = track.GetNextNode(node);
			v = node.position - transform.position;
			v.y = 0;
			d = v.magnitude;
		}
		v = v/d;
		// The turn scales with how far the target lies to the right (positive) or left (negative).
		float rot = Vector3.Dot(v, transform.right) * turnSpeed * Time.deltaTime;
		transform.Rotate(0,rot,0);
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
