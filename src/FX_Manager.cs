using UnityEngine;

/// <summary>
/// Makes effects from the scene's effect prefabs, one per eFX; an effect without a prefab is an empty one.
/// </summary>
public class FX_Manager : MonoBehaviour {
	public GameObject[] effects;

	static FX_Manager instance;

	void Awake() {
		instance = this;
	}

	public static FX_Effect Get(eFX type, Vector3 position) {
		return Get(type, position, Vector3.zero);
	}

	public static FX_Effect Get(eFX type, Vector3 position, Vector3 velocity) {
		GameObject prefab = instance && (int)type < instance.effects.Length ? instance.effects[(int)type] : null;
		GameObject go = prefab ? (GameObject)Instantiate(prefab, position, Quaternion.identity) : new GameObject(type.ToString());
		go.transform.position = position;
		FX_Effect fx = go.GetComponent<FX_Effect>();
		if (fx == null)
			fx = go.AddComponent<FX_Effect>();
		fx.velocity = velocity;
		return fx;
	}
}
