using UnityEngine;

/// An effect: it moves with its velocity and is gone after its lifetime.
public class FX_Effect : MonoBehaviour {
	public float lifetime = 3;
	public Vector3 velocity;

	float age;

	void Update() {
		transform.position += velocity * Time.deltaTime;
		age += Time.deltaTime;
		if (age >= lifetime)
			Destroy(gameObject);
	}
}
