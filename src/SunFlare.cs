/*
 * Exposes the latest awakened instance's transform through static t.
 */
using UnityEngine;

public class SunFlare : MonoBehaviour {
	public static Transform t;

	public void Awake () {
		t = transform;
	}
}
