using System.Collections;
using UnityEngine;

/// A damaged plane's smoke trail: it follows the wreck, and stays a while after the wreck is gone.
public class PlaneSmoke : MonoBehaviour {
	public float fadeTime = 5;

	public void Attach(Transform wreck) {
		transform.parent = wreck;
	}

	public IEnumerator Detatch() {
		transform.parent = null;
		yield return new WaitForSeconds(fadeTime);
		Destroy(gameObject);
	}
}
