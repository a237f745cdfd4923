/*
 * Steers a boat along a TrackBoat loop. Every target is shifted by one random horizontal offset of
 * up to 50 units, so several boats spread out instead of sharing one line.
 */
using UnityEngine;

public class TrackVehicleBoat : MonoBehaviour {
	public TrackBoat track;
	public Transform node;
	public Vector3 offset;
	
	public float moveSpeed = 10;
	public float turnSpeed = 90;

	public void Start() {
		offset = Random.onUnitSphere * 50;
		offset.y = 0;
		if(track == null) {
			TrackBoat[] tr = (TrackBoat[])FindObjectsOfType(typeof(TrackBoat));
			if(tr != null && tr.Length > 0) {
				foreach(TrackBoat trb in tr) {
					// Only loops that are neither the player's nor the enemy's are taken, and with
					// several such loops the last one found wins.
					if(!trb.ourShip && !trb.enemyShip) {
						this.track = trb;
					}
				}
			}
			if(track == null) {
				Destroy(this);
				return;
			}
		}
		node = track.GetNextNode(track.FindNearestNode(transform));
	}
	
	public void Update() {
		if(node == null)
			return;

		Vector3 v = node.position - transform.position + offset;
		v.y = 0;
		float d = v.magnitude;
		// Boats switch targets at 80 units, a much wider margin than land vehicles.
		if(d < 80) {
			node = track.GetNextNode(node);
			v = node.position - transform.position + offset;
			v.y = 0;
			d = v.magnitude;
		}
		v = v/d;
		float rot = Vector3.Dot(v, transform.right);
		// A target almost straight behind gives a near-zero side value, so the turn is forced to
		// full strength toward its sign. Otherwise the boat would keep moving away.
		if(Mathf.Abs(rot) < 0.1f && Vector3.Dot(v, transform.forward) < 0) {
			rot = Mathf.Sign(rot);
		}
		rot *= turnSpeed * Time.deltaTime;
		transform.Rotate(0,rot,0);
		transform.position += transform.forward * moveSpeed * Time.deltaTime;
	}
}
