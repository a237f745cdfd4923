using UnityEngine;

/// <summary>
/// Holds only a torpedo count, a public field with no limit or checks.
/// </summary>
public class TorpedoBay : MonoBehaviour {
	public int torpedos;
}
