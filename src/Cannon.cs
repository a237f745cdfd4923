using UnityEngine;

/// A plane's cannon: it fires shotsInSeries shots, shootDelay seconds apart.
public class Cannon : MonoBehaviour {
	public int shotsInSeries = 10;
	public float shootDelay = 0.1f;
}
