using System.Collections;
using UnityEngine;

/// A damaged plane's smoke trail: it follows the wreck, and stays a while after the wreck is gone.
public class PlaneSmoke : MonoBehaviour {
	public float fadeTime = 5;

	public void Attach(Transform wreck) {
		transform.parent = wreck;
	}

	/// Run as the wreck's coroutine: the wait runs on the smoke's own object, as the wreck goes at once.
	public IEnumerator Detatch() {
		transform.parent = null;
		StartCoroutine(Fade());
		yield break;
	}

	IEnumerator Fade() {
		yield return new WaitForSeconds(fadeTime);
		Destroy(gameObject);
	}
}
