/*
 * Renames its GameObject to "x" in Awake, before any Start runs in the scene.
 */
using UnityEngine;

public class NoMergeMesh : MonoBehaviour {

	public void Awake()
	{
		gameObject.name = "x";
	}
}
