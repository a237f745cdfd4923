/*
 * Holds only a rocket count, a public field with no limit or checks.
 */
using UnityEngine;

public class RocketBay : MonoBehaviour {
	public int rockets;
}
