using UnityEngine;

/// A plane's hull.
public class Hull : MonoBehaviour {
	public float armor = 1;
}
