/*
 * Holds a bomb count and a maximum; nothing here keeps bombs within maxBombs.
 */
using UnityEngine;

public class BombBay : MonoBehaviour {
	public int bombs;
	public int maxBombs;
}
