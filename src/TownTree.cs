/*
 * At start this registers its position as a town tree, then destroys itself.
 */
using UnityEngine;

public class TownTree : MonoBehaviour {

	public void Start() {
		ForestGenerator.AddTreeTown(transform.position);
		Destroy(gameObject);
	}
}
