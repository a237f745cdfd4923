using UnityEngine;

/// A plane's 20 mm guns.
public class Cannon20mm : MonoBehaviour {
	public int ammo = 100;
}
