/*
 * Settles an object three frames after Start: boats go to y = 0, and anything else drops onto the
 * ground-layer hit of a downward ray.
 */
using UnityEngine;
using System.Collections;

public class StickToGround : MonoBehaviour {
	public bool boat;

	public void Start () {
		StartCoroutine(StartYielded());
	}

	public IEnumerator StartYielded(){
		yield return null;
		yield return null;
		yield return null;
		if(boat){
			var pos = transform.position;
			pos.y = 0;
			transform.position = pos;
		}else{
			Stick();
		}
	}

	public void Stick(){
		var pos = transform.position;
		var posTmp = transform.position;
		// Parked at y = -100, below the ray's end at -10, before the cast; with no hit it stays
		// there.
		posTmp.y = -100;
		transform.position = posTmp;
		pos.y = 990;
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(pos, -Vector3.up, out hit, 1000, AIPilot.groundLayerMask)){
			posTmp = transform.position;
			posTmp.y=hit.point.y;
			transform.position = posTmp;
		}
	}
}
